/*
 * Plays a logo animation loaded from a platform-specific asset bundle in streaming assets, then
 * raises OnAnimationEnd. Start runs as a coroutine: it loads the bundle and adds Image, Animator
 * and AudioSource components at runtime. It waits for the animation to begin before starting the
 * sound, and raises the event about four seconds into the animation.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using System.Collections;
using System.IO;

public class CytavikLogoAnimation : MonoBehaviour
{
    [SerializeField]
    private UnityEvent	m_onAnimationEnd = new UnityEvent();
	public UnityEvent OnAnimationEnd
    {
        get { return m_onAnimationEnd; }
        set { m_onAnimationEnd = value; }
    }
    public AudioClip m_audio;

	/// <summary>
	/// Picks the bundle file suffix. On Android the file is CytavikLogoAnimation-Android.unity3d; a
	/// platform not listed uses its enum name.
	/// </summary>
	private static string BundlePlatformSuffix
	{
		get
		{
			switch (Application.platform)
			{
			case RuntimePlatform.OSXEditor:
			case RuntimePlatform.OSXPlayer:
			case RuntimePlatform.WindowsPlayer:
			case RuntimePlatform.WindowsEditor:
			case RuntimePlatform.LinuxPlayer:
				return "PC";
				
			case RuntimePlatform.Android:
				return "Android";
				
			case RuntimePlatform.IPhonePlayer:
				return "iOS";
			}
			
			return Application.platform.ToString();
		}
	}
    IEnumerator Start()
    {
		string path = Path.Combine (
			Application.streamingAssetsPath,
			"CytavikLogoAnimation-" + BundlePlatformSuffix + ".unity3d"
			);
        AssetBundle bundle;
        // A path with a scheme, such as streaming assets inside an Android package, can't be read
        // with File, so it is fetched with WWW; plain paths are read directly.
        if (path.Contains("://"))
        {
            using (WWW www = new WWW(path))
            {
                yield return www;
                bundle = www.assetBundle;
            }
        }
        else
        {
            var bytes = System.IO.File.ReadAllBytes(path);
            bundle = AssetBundle.LoadFromMemory(bytes);
        }
        gameObject.AddComponent<Image>();
        Animator anim = gameObject.AddComponent<Animator>();
        // The bundle's main asset must be an animator controller, otherwise the cast yields null.
        anim.runtimeAnimatorController = bundle.mainAsset as RuntimeAnimatorController;
        gameObject.AddComponent<AudioSource>().clip = m_audio;
        // Unload(false) frees the bundle but keeps the loaded controller usable.
        bundle.Unload(false);
        // Wait until the animation has started
        while (anim.GetCurrentAnimatorStateInfo(0).normalizedTime == 0)
            yield return null;
        // Sound starts only once the animator has advanced, so audio and picture begin together.
        // Volume comes from the stored EffectsVolume, default 1.
        GetComponent<AudioSource>().volume = PlayerPrefs.GetFloat("EffectsVolume", 1.0f);
        GetComponent<AudioSource>().Play();
        // normalizedTime times the clip length gives seconds played, counting loops; for example,
        // a 2 s clip reaches 4 s at normalizedTime 2.
        while (anim.GetCurrentAnimatorStateInfo(0).normalizedTime * anim.GetCurrentAnimatorStateInfo(0).length < 4.0f)
            yield return null;

        m_onAnimationEnd.Invoke();
    }
}
