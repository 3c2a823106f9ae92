/*
 * Offsets a UI shadow down and to the left in proportion to font size: size 45 gives (-1, -1)
 * times the multiplier. Refresh runs once at start.
 */
using UnityEngine;
using UnityEngine.UI;

public class OceanTextShadow : Shadow {
	
	public float m_multiplier = 1f;
	
	protected override void Start() {
		base.Start();
		Refresh();
	}

	public void Refresh() {
		Text text = GetComponent<Text>();

		if(text != null) {
			float d = -text.fontSize/45f;
			d *= m_multiplier;
			effectDistance = new Vector2(d, d);
		}
	}
}
