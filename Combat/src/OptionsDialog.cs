/*
 * Binds the music and effects sliders to stored volumes. Opening loads the values; each change
 * applies the volume to its audio component, stores it and mutes at zero; closing saves the prefs.
 */
using UnityEngine;
using UnityEngine.UI;
using Fabric;

public class OptionsDialog : Dialog {
	
	public Slider m_musicSlider;
	public Slider m_effectsSlider;
	
	void OnEnable() {
		// Missing keys default to full volume 1, and stored values are clamped to 0 to 1.
		m_musicSlider.value = Mathf.Clamp01(PlayerPrefs.GetFloat("MusicVolume", 1));
		m_effectsSlider.value = Mathf.Clamp01(PlayerPrefs.GetFloat("EffectsVolume", 1));
	}

	void OnDisable() {
		PlayerPrefs.Save();
	}
	
	public void MusicValueChanged(float value) {
		value = Mathf.Clamp01(value);
		FabricManager.Instance.GetComponentByName("Audio_Music").Volume = value;
		PlayerPrefs.SetFloat("MusicVolume", value);
		if(SingletonPersistentBehaviour<AudioSettings>.Instance != null) {
			SingletonPersistentBehaviour<AudioSettings>.Instance.MuteMusic(value <= 0f);
		}
	}

	public void EffectsValueChanged(float value) {
		value = Mathf.Clamp01(value);
		FabricManager.Instance.GetComponentByName("Audio_SFX").Volume = value;
		PlayerPrefs.SetFloat("EffectsVolume", value);
		if(SingletonPersistentBehaviour<AudioSettings>.Instance != null) {
			SingletonPersistentBehaviour<AudioSettings>.Instance.MuteEffects(value <= 0);
		}
	}

	/// <summary>
	/// Every ten loudness units double the linear gain, so -10 gives 0.5. LinearToLoudness is the
	/// inverse, and for 0 it returns negative infinity.
	/// </summary>
	public static float LoudnessToLinear(float loudness) {
		return Mathf.Pow(2, loudness / 10);
	}

	public static float LinearToLoudness(float linear) {
		return 10 * Mathf.Log(linear, 2);
	}
}
