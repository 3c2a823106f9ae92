using UnityEngine;

public class WaterController : MonoBehaviour 
{
	// Angle between the two normal map layers
	public float waveDir1;
	public float waveDir2;
	
	// Speed of the layers
	public float waveSpeed1;
	public float waveSpeed2;
	
	private Material m_material;
	
	private int m_bumpOffsetID;

	// For when not playing in the editor.
	static System.DateTime m_initialTime = System.DateTime.UtcNow;

	void Start () 
	{
		
		m_material = GetComponent<Renderer>().material;
		
		// Cache property IDs to limit per frame string garbage
		m_bumpOffsetID = Shader.PropertyToID("_BumpOffset");

	}
	
	// Update is called once per frame
	void Update ()
	{
		
		// Play mode uses level time, edit mode falls back to wall-clock time so the water still
		// animates in the editor.
		float timeWarped = currentTime();
		float rad1 = Mathf.Deg2Rad * waveDir1;
		float rad2 = Mathf.Deg2Rad * waveDir2;
		
		// wrap over 0-1
		Vector4 scaleOffset = new Vector4(
			waveSpeed1 * Mathf.Cos(rad1) * timeWarped,
			waveSpeed1 * Mathf.Sin(rad1) * timeWarped,
			waveSpeed2 * Mathf.Cos(rad2) * timeWarped,
			waveSpeed2 * Mathf.Sin(rad2) * timeWarped
		);

		// Offsets are kept to 0..1 to keep float precision over long sessions; the fractional part
		// gives the same tiling since the texture repeats every 1.
		scaleOffset.x %= 1;
		scaleOffset.y %= 1;
		scaleOffset.z %= 1;
		scaleOffset.w %= 1;
		
		m_material.SetVector(m_bumpOffsetID, scaleOffset);
	}

	float currentTime() {
		if (Application.isPlaying) {
			return Time.timeSinceLevelLoad;
		} else {
			return (float)((System.DateTime.UtcNow - m_initialTime).TotalSeconds);
		}
	}
}
