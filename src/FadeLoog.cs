/*
 * Fades this object's logo material from transparent to opaque, then loads the "Home" scene. Start
 * zeroes the alpha, schedules fadeLogo after delay, and plays the jingle when fading begins;
 * fadeLogo stops itself at full alpha and starts loadHome, which waits delay again.
 */
using System;
using System.Collections;
using UnityEngine;

[Serializable]
public class FadeLoog : MonoBehaviour
{
    public float delay = 3f;
    public Material shaderLogo;
    public AudioClip djingle;
    private MeshRenderer LogoRenderer;

    public virtual IEnumerator Start()
    {
        LogoRenderer = this.gameObject.GetComponent(typeof(MeshRenderer)) as MeshRenderer;
        LogoRenderer.material.color = new Color(
                LogoRenderer.material.color.r,
                LogoRenderer.material.color.g,
                LogoRenderer.material.color.b,
                0);
        // Each call adds 0.01 alpha, so going from 0 to 1 takes about 100 calls.
        InvokeRepeating("fadeLogo", delay, .01f);
        yield return new WaitForSeconds(delay);
        AudioSource.PlayClipAtPoint(djingle, new Vector3(0, 0, 0));
    }

    public virtual void fadeLogo()
    {
        if (LogoRenderer.material.color.a < 1)
        {
            float newAlpha = LogoRenderer.material.color.a + .01f;
            LogoRenderer.material.color = new Color(LogoRenderer.material.color.r, LogoRenderer.material.color.g, LogoRenderer.material.color.b, newAlpha);
        }
        else
        {
            // Cancelling first means loadHome is started only once, not on every later tick.
            CancelInvoke("fadeLogo");
            StartCoroutine(loadHome());
        }
    }

    public virtual IEnumerator loadHome()
    {
        yield return new WaitForSeconds(delay);
        Debug.Log("Load Home Page");
        Application.LoadLevel("Home");
    }
}
