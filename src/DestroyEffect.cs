/*
 * Removes its whole game object a set number of seconds after its Start, timed on the fixed-step
 * clock.
 */
using System;
using UnityScript.Lang;
using Boo.Lang.Runtime;

[Serializable]
public class DestroyEffect : UnityEngine.MonoBehaviour
{
    
    public float destroyTime;
    
    private float nowTime;
    
    public DestroyEffect() {
        this.destroyTime = 5;
    }
    
    
    public virtual void Start()
    {
        this.nowTime = UnityEngine.Time.fixedTime;
    }
    
    
    public virtual void Update()
    {
        // With the default 5 s, an object that started at fixedTime 12 is destroyed on the first
        // Update after fixedTime 17.
        if (UnityEngine.Time.fixedTime > this.nowTime + this.destroyTime)
        {
            UnityEngine.Object.Destroy(this.gameObject);
        }
    }
    
    
    public virtual void Main()
    {
    }
}
