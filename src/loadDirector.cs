/*
 * Asks the platform's social service to sign in the local user and loads the title scene 0.1 s
 * later, whatever the result. The sign-in callback only writes to the log. On success it prints
 * the user name, ID and underage flag, and on failure a short message.
 */
using System;
using System.Collections;
using UnityScript.Lang;
using System.Collections.Generic;
using Boo.Lang.Runtime;

[Serializable]
public class loadDirector : UnityEngine.MonoBehaviour
{
    
    public loadDirector() {}
    
    
    public virtual void Start()
    {
        UnityEngine.Social.localUser.Authenticate(delegate (bool success)
        {
            if (success)
            {
                UnityEngine.Debug.Log("Authentication successful");
                UnityEngine.Debug.Log("Username: " + UnityEngine.Social.localUser.userName + "\nUser ID: " + UnityEngine.Social.localUser.id + "\nIsUnderage: " + UnityEngine.Social.localUser.underage);
            }
            else
                UnityEngine.Debug.Log("Authentication failed");
        });
        // The scene change is started without waiting for authentication, so a slow or failed
        // sign-in never holds back the title.
        this.StartCoroutine_Auto(this.GoTitle());
    }
    
    
    public virtual IEnumerator GoTitle()
    {
        // The wait moves the load past this frame's Start, so Authenticate has already been called
        // when the scene changes.
        yield return new UnityEngine.WaitForSeconds(0.1f);
        UnityEngine.Application.LoadLevel("title");
    }
    
    
    public virtual void Main()
    {
    }
}
