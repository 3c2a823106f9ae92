/*
 * Sets the root canvas scale factor each frame from screen height relative to a reference height,
 * adjusted by physical screen size when the DPI is known. The scale resets to 1 when the component
 * is disabled.
 */
using UnityEngine;
using UnityEngine.EventSystems;

[ExecuteInEditMode]
[RequireComponent(typeof(Canvas))]
public class OceanCanvasScaler : UIBehaviour {
	
	Canvas m_canvas;
	
	public bool m_override;

	[Range(0f, 2f)]
	public float m_ScaleFactor = 1f;
	public float m_minScaleFactor = 1.0f;
	public float m_maxScaleFactor = 1.2f;
	
	public Vector2 m_referenceResolution = new Vector2(2048f, 1536f);
	public float m_designDPI = 264;
	
	float m_prevScaleFactor = 1;
	
	public bool m_clamp = true;
	
	protected OceanCanvasScaler() {
	}
	
	protected override void OnEnable() {
		base.OnEnable();
		m_canvas = GetComponent<Canvas>();
		
		Update();
	}
	
	protected override void OnDisable() {
		SetScaleFactor(1);
		base.OnDisable();
	}
	
	protected virtual void Update() {
		if (m_canvas == null || !m_canvas.isRootCanvas) return;
		
		// Sets the base factor; a 768-pixel screen with the 1536 reference gives 0.5.
		float scaleFactor = Screen.height / m_referenceResolution.y;

		float dpi = Screen.dpi;

		if (dpi > 0) {
			// Compares physical heights in inches: the reference is 1536/264, about 5.82. A
			// 1536-pixel screen at 528 dpi is 2.91 inches, giving a ratio of 2, which the default
			// clamp cuts to 1.2.
			float height = m_referenceResolution.y / m_designDPI;
			float currentHeight = Screen.height / dpi;
			
			float ratio = height / currentHeight;
			// The override replaces the computed ratio, but the clamp below still applies to it.
			if (m_override) ratio = m_ScaleFactor;
			
			if (m_clamp)
				ratio = Mathf.Clamp(ratio, m_minScaleFactor, m_maxScaleFactor);
			
			scaleFactor = scaleFactor * ratio;
		}
		
		SetScaleFactor(scaleFactor);
	}

	protected void SetScaleFactor(float scaleFactor) {
		// Skips writing to the canvas when the factor has not changed.
		if (scaleFactor == m_prevScaleFactor) return;
		
		m_canvas.scaleFactor = scaleFactor;
		m_prevScaleFactor = scaleFactor;
	}
}
