/*
 * Draws a mortar's aim. After the base trajectory update it places a decal at the arc's last
 * point, sized by the aiming skill's value. The decal is tinted green when the arc ends on water
 * or an enemy player, and black otherwise.
 */
using UnityEngine;

public class MortarArcVisualisation : ArcTrajectory
{
	private Decal m_targetAreaDecal;
	private GameObject m_targetAreaObject;

	private MeshFilter m_targetAreaMesh;
	private Renderer m_targetAreaRenderer;

	public Material m_material;

    private Decal targetAreaDecal {
		get {
			if(m_targetAreaDecal == null) {
				lazyCreateDecal();
			}

			return m_targetAreaDecal;
		}
	}

    private void LateUpdate() {
		DoUpdate();

		transform.rotation = Quaternion.identity;

		// This is read first because the getter builds the child object, mesh filter and renderer
		// that the next lines use.
		var decal = targetAreaDecal;
		decal.SetMesh(m_targetAreaMesh.mesh);
		m_targetAreaObject.transform.position = m_trajectory.Back();
		decal.SetRadius(Skill.Static.AimingData.Value);
		decal.Generate();
		m_targetAreaRenderer.material.SetColor("_Colour", m_collisionType == Projectile.CollisionType.WATER || m_collisionType == Projectile.CollisionType.PLAYER_ENEMY ? Color.green : Color.black);
	}

	private void lazyCreateDecal() {
		m_targetAreaObject = new GameObject();
		
		m_targetAreaDecal = m_targetAreaObject.AddComponent<Decal>();

		m_targetAreaObject.transform.parent = gameObject.transform;

		m_targetAreaRenderer = m_targetAreaObject.AddComponent<MeshRenderer>();
		m_targetAreaRenderer.material = m_material;

		m_targetAreaMesh = m_targetAreaObject.AddComponent<MeshFilter>();
    }
}
