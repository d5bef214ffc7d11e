/*
 * Plays the AudioSource on se01 or se02 when Se01Play or Se02Play is called, letting other objects
 * or events trigger either sound.
 */
using System;
using UnityScript.Lang;
using Boo.Lang.Runtime;

[Serializable]
public class SePlay : UnityEngine.MonoBehaviour
{
    
    public UnityEngine.GameObject se01;
    
    public UnityEngine.GameObject se02;
    
    public SePlay() {
    }
    
    
    public virtual void Se01Play()
    {
        this.se01.audio.Play();
    }
    
    
    public virtual void Se02Play()
    {
        this.se02.audio.Play();
    }
    
    
    public virtual void Main()
    {
    }
}
