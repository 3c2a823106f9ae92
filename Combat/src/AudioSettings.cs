/*
 * Persistent singleton that stores the Fabric event names for damage, reload, shop, crew, results,
 * music and box-opening sounds, and applies the player's saved music and effects volumes. Each
 * name is a serialized string exposed through a plain property for other code to read. Start reads
 * the two volumes from PlayerPrefs, sets them on the Audio_Music and Audio_SFX components, mutes
 * channels that are near silent and builds the star event array. MuteMusic and MuteEffects toggle
 * the same components later, with a guard against unmuting a channel whose saved volume is zero.
 */
using com.ootii.Messages;
using Fabric;
using Ocean.Serialize;
using UnityEngine;

public class AudioSettings : SingletonPersistentBehaviour<AudioSettings>
{
    /// <summary>
    /// Serialized but hidden from the inspector, unlike most of the other event names; defaults to
    /// null.
    /// </summary>
    [SerializeField, HideInInspector]
    private string                          m_smallDamageEvent      = null;
    public  string SmallDamageEvent         { get { return m_smallDamageEvent; } set { m_smallDamageEvent = value; } }
    [SerializeField, HideInInspector]
    private string                          m_bigDamageEvent        = null;
    public  string BigDamageEvent           { get { return m_bigDamageEvent; } set { m_bigDamageEvent = value; } }
    [SerializeField]
    private float                           m_bigDamageThreshold    = 0.1f;
    public  float BigDamageThreshold        { get { return m_bigDamageThreshold; } set { m_bigDamageThreshold = value; } }

    [SerializeField]
    private string                          m_weaponReloadEvent     = null;
    public  string WeaponReloadEvent        { get { return m_weaponReloadEvent; } set { m_weaponReloadEvent = value; } }

    [SerializeField]
    private string                          m_IAPDoneEvent          = null;
    public  string IAPDoneEvent             { get { return m_IAPDoneEvent; } set { m_IAPDoneEvent = value; } }
    [SerializeField]
    private string                          m_addItemToCartEvent    = null;
    public  string AddItemToCartEvent       { get { return m_addItemToCartEvent; } set { m_addItemToCartEvent = value; } }
    [SerializeField]
    private string                          m_removeItemFromCartEvent    = null;
    public  string RemoveItemFromCartEvent       { get { return m_removeItemFromCartEvent; } set { m_removeItemFromCartEvent= value; } }

    [SerializeField]
    private string                          m_addItemToShipEvent    = null;
    public  string AddItemToShipEvent       { get { return m_addItemToShipEvent; } set { m_addItemToShipEvent = value; } }
    [SerializeField]
    private string                          m_removeItemFromShipEvent   = null;
    public  string RemoveItemFromShipEvent  { get { return m_removeItemFromShipEvent; } set { m_removeItemFromShipEvent = value; } }

    [SerializeField]
    private string                          m_crewTrainingStartEvent   = null;
    public  string CrewTrainingStartEvent  { get { return m_crewTrainingStartEvent; } set { m_crewTrainingStartEvent = value; } }
    [SerializeField]
    private string                          m_crewTalentRespecEvent   = null;
    public  string CrewTalentRespecEvent  { get { return m_crewTalentRespecEvent; } set { m_crewTalentRespecEvent = value; } }
    [SerializeField]
    private string                          m_crewLevelupEvent   = null;
    public  string CrewLevelupEvent  { get { return m_crewLevelupEvent; } set { m_crewLevelupEvent = value; } }
    [SerializeField]
    private string                          m_addPerkEvent   = null;
    public  string AddPerkEvent  { get { return m_addPerkEvent; } set { m_addPerkEvent = value; } }
    [SerializeField]
    private string                          m_removePerkEvent   = null;
    public  string RemovePerkEvent  { get { return m_removePerkEvent; } set { m_removePerkEvent = value; } }
    [SerializeField]
    private string                          m_addFuseEvent   = null;
    public  string AddFuseEvent  { get { return m_addFuseEvent; } set { m_addFuseEvent = value; } }
    [SerializeField]
    private string                          m_removeFuseEvent   = null;
    public  string RemoveFuseEvent  { get { return m_removeFuseEvent; } set { m_removeFuseEvent = value; } }

    [SerializeField]
    private string                          m_resultsScoreCounterEvent  = null;
    public  string ResultsScoreCounterEvent { get { return m_resultsScoreCounterEvent; } set { m_resultsScoreCounterEvent = value; } }
    [SerializeField]
    private string                          m_resultsStar1Event       = null;
    public  string ResultsStar1Event        { get { return m_resultsStar1Event; } set { m_resultsStar1Event = value; } }
    [SerializeField]
    private string                          m_resultsStar2Event        = null;
    public  string ResultsStar2Event        { get { return m_resultsStar2Event; } set { m_resultsStar2Event = value; } }
    [SerializeField]
    private string                          m_resultsStar3Event        = null;
    public  string ResultsStar3Event        { get { return m_resultsStar3Event; } set { m_resultsStar3Event = value; } }
    /// <summary>
    /// Rebuilt in Start from the three star properties, index 0 to 2 for stars 1 to 3; anything
    /// assigned before Start is replaced, and later changes to those properties are not copied
    /// here.
    /// </summary>
    [HideInInspector]
    public string[]                         ResultsStarsEvents;
    [SerializeField]
    private string                          m_resultsPearlsEvent        = null;
    public  string ResultsPearlsEvent         { get { return m_resultsPearlsEvent; } set { m_resultsPearlsEvent = value; } }
    [SerializeField]
    private string                          m_musicCombatIdleEvent          = null;
    public  string MusicCombatIdleEvent   { get { return m_musicCombatIdleEvent; } set { m_musicCombatIdleEvent = value; } }
    [SerializeField]
    private string                          m_musicCombatBattleEvent        = null;
    public  string MusicCombatBattleEvent { get { return m_musicCombatBattleEvent; } set { m_musicCombatBattleEvent = value; } }
    [SerializeField]
    private string                          m_musicVictoryEvent          = null;
    public  string MusicVictoryEvent       { get { return m_musicVictoryEvent; } set { m_musicVictoryEvent = value; } }
    /// <summary>
    /// Public field hidden from the inspector; this class only stores it.
    /// </summary>
    [HideInInspector]
    public bool                             m_playAfterVictoryMusicInHub = false;

    [SerializeField]
    private string                          m_boxOpenEvent          = null;
    public  string BoxOpenEvent             { get { return m_boxOpenEvent; } set { m_boxOpenEvent = value; } }

    /// <summary>
    /// Muting always applies, but unmuting happens only when the saved effects volume is above
    /// zero, so a player who set it to zero stays muted. Does nothing without a FabricManager.
    /// </summary>
    public void MuteEffects(bool state)
    {
        if (FabricManager.Instance != null)
        {
            // Before muting effects make sure it is really neccesary, because of bugs in fabric
            if (state || PlayerPrefs.GetFloat("EffectsVolume", 1) > 0)
            {
                FabricManager.Instance.GetComponentByName("Audio_SFX").Mute = state;
            }
        }
    }

    /// <summary>
    /// Same rule as MuteEffects, using the saved MusicVolume and the Audio_Music component.
    /// </summary>
    public void MuteMusic(bool state)
    {
        if (FabricManager.Instance != null)
        {
            // Before muting music make sure it is really neccesary, because of bugs in fabric
            if (state || PlayerPrefs.GetFloat("MusicVolume", 1) > 0)
            {
                FabricManager.Instance.GetComponentByName("Audio_Music").Mute = state;
            }
        }
    }

    private void    Start()
    {
        // Saved volumes default to 1 and are clamped to 0..1, so a stored 1.4 becomes 1 and -0.2
        // becomes 0.
        float   music   = Mathf.Clamp01(PlayerPrefs.GetFloat("MusicVolume", 1f));
        float   effects = Mathf.Clamp01(PlayerPrefs.GetFloat("EffectsVolume", 1f));

        if (FabricManager.Instance != null)
        {
            FabricManager.Instance.GetComponentByName("Audio_Music").Volume = music;
            FabricManager.Instance.GetComponentByName("Audio_SFX").Volume = effects;
            // Values at or below 0.01 mute the channel: 0.005 mutes music here, though a later
            // MuteMusic(false) would unmute it, since 0.005 is above zero.
            Instance.MuteMusic(music <= 0.01f);
            Instance.MuteEffects(effects <= 0.01f);
        }

        // Built even without a FabricManager, so the array exists once Start has run.
        ResultsStarsEvents = new string[3];
        ResultsStarsEvents[0] = ResultsStar1Event;
        ResultsStarsEvents[1] = ResultsStar2Event;
        ResultsStarsEvents[2] = ResultsStar3Event;
    }
}
