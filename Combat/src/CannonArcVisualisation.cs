/*
 * Draws the cannon arc through the base trajectory and marks where it ends. The decal object is
 * created lazily on first use as a child carrying the set material. Each LateUpdate rebuilds it at
 * the trajectory's last point with radius 0.4. It is tinted green only when the arc ends on water.
 */
using UnityEngine;

public class CannonArcVisualisation : ArcTrajectory {
    public Material m_material;
    private Decal m_targetAreaDecal;
    private GameObject m_targetAreaObject;
    private MeshFilter m_targetAreaMesh;
    private Renderer m_targetAreaRenderer;

    private Decal targetAreaDecal {
        get {
            if (m_targetAreaDecal == null) {
                lazyCreateDecal();
            }
            return m_targetAreaDecal;
        }
    }

    private void LateUpdate() {
        // draw trajectory
        DoUpdate();

        // Forces world rotation to identity after the trajectory update, so the child decal
        // inherits no rotation.
        base.transform.rotation = Quaternion.identity;

        Decal decal = targetAreaDecal;

        // The mesh filter exists here because the property above ran lazyCreateDecal on first
        // access.
        decal.SetMesh(m_targetAreaMesh.mesh);
        m_targetAreaObject.transform.position = m_trajectory.Back();
        decal.SetRadius(0.4f);
        decal.Generate();

        // Target decal is green when the line ends on water, clear otherwise
        m_targetAreaRenderer.material.SetColor("_Colour", (m_collisionType == Projectile.CollisionType.WATER) ? Color.green : Color.clear);
    }

    private void lazyCreateDecal() {
        m_targetAreaObject = new GameObject();
        m_targetAreaDecal = m_targetAreaObject.AddComponent<Decal>();
        m_targetAreaObject.transform.parent = base.gameObject.transform;
        m_targetAreaObject.transform.localPosition = Vector3.zero;
        m_targetAreaObject.transform.localRotation = Quaternion.identity;

        m_targetAreaRenderer = m_targetAreaObject.AddComponent<MeshRenderer>();
        // Assigned once; LateUpdate then changes the colour through the renderer's material each
        // frame.
        m_targetAreaRenderer.material = m_material;
        m_targetAreaMesh = m_targetAreaObject.AddComponent<MeshFilter>();
    }
} // CannonArcVisualisation
