/*
 * Turns the player object about its Y axis at rotSpeed degrees per second, in the negative
 * direction, starting 3 s after Start. GameDirector drives rotSpeed after that, ramping it each
 * fixed step. At game over it clears rotOn and calls ResetRot.
 */
using System;
using System.Collections;
using UnityScript.Lang;
using System.Collections.Generic;
using Boo.Lang.Runtime;

[Serializable]
public class PlayerControll : UnityEngine.MonoBehaviour
{
    
    public float rotSpeed;
    
    public bool rotOn;
    
    public PlayerControll() {
        // Only a start value; GameDirector lifts it to the character's minimum on its first fixed
        // step.
        this.rotSpeed = 1;
    }
    
    
    public virtual void Start()
    {
        this.StartCoroutine_Auto(this.StartRot());
    }
    
    
    public virtual void Update()
    {
    }
    
    
    public virtual void FixedUpdate()
    {
        if (this.rotOn)
        {
            // deltaTime inside FixedUpdate is the fixed step, so the turn per step is rotSpeed
            // times that step.
            this.gameObject.transform.Rotate(0, this.rotSpeed * UnityEngine.Time.deltaTime * -1, 0);
        }
    }
    
    
    public virtual IEnumerator StartRot()
    {
        yield return new UnityEngine.WaitForSeconds(3f);
        this.rotOn = true;
    }
    
    
    public virtual void ResetRot()
    {
        UnityEngine.Vector3 angles = this.gameObject.transform.localRotation.eulerAngles;
        // Zeroes the turn about Y and keeps the turns about X and Z.
        this.gameObject.transform.localRotation = UnityEngine.Quaternion.Euler(angles.x, 0, angles.z);
    }
    
    
    public virtual void Main()
    {
    }
}
