/*
 * On start, queues the animation named nextAnim on this object so it plays after every animation
 * already running has finished.
 */
using System;
using UnityScript.Lang;
using Boo.Lang.Runtime;

[Serializable]
public class NextAnimPlay : UnityEngine.MonoBehaviour
{
    
    public string nextAnim;
    
    public NextAnimPlay() {
    }
    
    
    public virtual void Start()
    {
        this.animation.PlayQueued(this.nextAnim, UnityEngine.QueueMode.CompleteOthers);
    }
    
    
    public virtual void Main()
    {
    }
}
