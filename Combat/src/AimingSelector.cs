/*
 * Keeps one aiming prefab instantiated as a child and exposes its Aiming component as
 * SelectedAiming. The prefab is picked by index from m_aiming, a list of Resources prefab names.
 * Awake loads index 1 by default and registers debug-menu actions for indices 0 and 1. On a PVPBot
 * map the component removes itself instead. OnDestroy unregisters those actions and destroys the
 * spawned prefab.
 */
using Ocean.Data;
using System.Collections.Generic;

public class AimingSelector : SingletonBehaviour< AimingSelector >
{
    public List< string > m_aiming = new List<string>();

    UnityEngine.GameObject   m_currentAiming;
    int                      m_currentAimingIndex = 1;

    public Aiming            SelectedAiming { get; private set; }

    public void ChooseAiming( int index )
    {
        // Out-of-range indices are ignored, leaving the current prefab and SelectedAiming
        // unchanged.
        if ( index >= 0 && index < m_aiming.Count )
        {
            if ( m_currentAiming != null )
            {
                // Unity defers Destroy to the end of the frame, so the old and new prefabs briefly
                // coexist.
                UnityEngine.Object.Destroy( m_currentAiming );
            }

            m_currentAimingIndex = index;
            m_currentAiming = UnityEngine.Object.Instantiate( UnityEngine.Resources.Load< UnityEngine.GameObject >( "prefabs/" + m_aiming[ index ] ) );
            m_currentAiming.transform.SetParent( transform );
            m_currentAiming.SetActive( true );
            SelectedAiming = m_currentAiming.GetComponent< Aiming >();
        }
    }

    public override void Awake()
    {
        base.Awake();

        // If this is a PVPBot duel, then turn the aiming selector off so as to defer to what the lobby lets the user select.
        if ( InstanceController.MapData != null && InstanceController.MapData.Type == MapType.Type.PVPBot )
        {
            UnityEngine.Object.Destroy( this );
        }
        else
        {
            if ( m_currentAiming == null )
            {
                ChooseAiming( m_currentAimingIndex );
            }

            DebugMenu.AddAction( this, "Ray aiming", () => ChooseAiming( 0 ) );
            DebugMenu.AddAction( this, "Offset aiming", () => ChooseAiming( 1 ) );
        }
    }

    void CycleModes()
    {
        ++m_currentAimingIndex;
        // Wraps to the first entry: with three entries, index 2 advances to 0.
        if( m_currentAimingIndex >= m_aiming.Count ) m_currentAimingIndex = 0;
        
        ChooseAiming( m_currentAimingIndex );
    }

    public override void OnDestroy()
    {
        base.OnDestroy();

        DebugMenu.Remove( this, null );

        if ( m_currentAiming != null )
        {
            UnityEngine.Object.Destroy( m_currentAiming );
        }
    }
}
