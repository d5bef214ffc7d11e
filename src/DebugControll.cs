/*
 * Draws a RESET button near the top-left of the screen; pressing it reloads the scene at build
 * index 1.
 */
using System;
using UnityScript.Lang;
using Boo.Lang.Runtime;

[Serializable]
public class DebugControll : UnityEngine.MonoBehaviour
{
    public DebugControll() {}
    
    
    public virtual void Start()
    {
    }

    
    public virtual void Update()
    {
    }
    
    
    public virtual void OnGUI()
    {
        if (UnityEngine.GUI.Button(new UnityEngine.Rect(10, 96, 96, 64), "RESET"))
        {
            // LoadLevel replaces the current scene, so this object and its state are discarded
            // with it.
            UnityEngine.Application.LoadLevel(1);
        }
    }
    
    
    public virtual void Main()
    {
    }
}
