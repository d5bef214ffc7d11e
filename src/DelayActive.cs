/*
 * A component whose Start, Update and Main are all empty, so attaching it adds no behaviour to its
 * object.
 */
using System;
using UnityScript.Lang;
using Boo.Lang.Runtime;

[Serializable]
public class DelayActive : UnityEngine.MonoBehaviour
{
    public DelayActive() {}
    
    
    public virtual void Start()
    {
    }

    
    public virtual void Update()
    {
    }
    
    
    public virtual void Main()
    {
    }
}
