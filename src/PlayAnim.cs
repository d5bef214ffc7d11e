/*
 * AnimPlay plays the clip named animationName on obj's Animation, which by default stops other
 * clips in the same layer.
 */
using System;
using UnityScript.Lang;
using Boo.Lang.Runtime;

[Serializable]
public class PlayAnim : UnityEngine.MonoBehaviour
{
    
    public UnityEngine.GameObject obj;
    
    public string animationName;
    
    public PlayAnim() {
    }
    
    
    public virtual void AnimPlay()
    {
        this.obj.animation.Play(this.animationName);
    }
    
    
    public virtual void Main()
    {
    }
}
