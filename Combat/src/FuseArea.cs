/*
 * Acts as the drop zone of the fuse dialog. An accepted drop puts a draggable copy of the item's
 * icon under m_items and links it to the original through Ancestor. Each Update compares the icons
 * under m_items with the last set it saw and passes any change to the dialog's RefreshItems. While
 * enabled it listens to the static Draggable drag events and tints itself yellow while any drag
 * that the dialog can fuse is in progress.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using System.Collections.Generic;

public class FuseArea : MonoBehaviour, IDropHandler
{
    public FuseDialog m_dialog;
    public GameObject m_description;
    public Transform m_items;

    /// <summary>
    /// The icon set last passed to the dialog; it is null until the first Update.
    /// </summary>
    ItemIcon[] m_previousItems;
    /// <summary>
    /// Drags in progress that CanFuse accepted; the area stays yellow while this list is not empty.
    /// </summary>
    List<Draggable> m_dragged = new List<Draggable>();

    public void Prepare()
    {
        m_items.DestroyChildren();
    }

    public void OnDrop( PointerEventData data )
    {
        var icon = Draggable.GetDragged<ItemIcon>( data );
        if ( m_dialog.CanFuse( icon ) )
        {
            Draggable.GetDragged<Draggable>( data ).KeepAlphaAfterDrag = true;
            var iconInstance = icon.Item.CreateIcon();
            iconInstance.transform.SetParent( m_items, false );
            iconInstance.EnableDragging( true, 0f, 1f );
            iconInstance.GetComponent<Draggable>().Ancestor = icon.gameObject;
            // Calling Update here refreshes the dialog during the drop itself rather than on the
            // next frame.
            Update();

            // The sound plays only when the audio manager and settings exist and a fuse event name
            // is configured.
            if ( Fabric.EventManager.Instance != null && SingletonPersistentBehaviour<AudioSettings>.Instance != null &&
                !string.IsNullOrEmpty( SingletonPersistentBehaviour<AudioSettings>.Instance.AddFuseEvent ) )
            {
                Fabric.EventManager.Instance.PostEvent( SingletonPersistentBehaviour<AudioSettings>.Instance.AddFuseEvent );
            }
        }
    }

    void OnEnable()
    {
        Draggable.OnDragBegin.AddListener( OnDragBegin );
        Draggable.OnDragEnd.AddListener( OnDragEnd );
    }

    void OnDisable()
    {
        Draggable.OnDragBegin.RemoveListener( OnDragBegin );
        Draggable.OnDragEnd.RemoveListener( OnDragEnd );
    }

    void OnDragBegin( Draggable draggable )
    {
        if ( m_dialog.CanFuse( draggable.GetComponent<ItemIcon>() ) )
        {
            m_dragged.Add( draggable );
            // The colour is set only by the first accepted drag, and later overlapping drags just
            // add to the list.
            if ( m_dragged.Count == 1 )
            {
                GetComponent<Image> ().color = Color.yellow;
            }
        }
    }

    void OnDragEnd( Draggable draggable )
    {
        // Remove returns false for drags that were never tracked, so their end cannot reset the
        // colour.
        if ( m_dragged.Remove( draggable ) && m_dragged.Count == 0 )
        {
            GetComponent<Image> ().color = Color.white;
        }
    }

    void Update()
    {
        m_description.SetActive( m_items.childCount == 0 );
        ItemIcon[] items = m_items.GetComponentsInChildren<ItemIcon>();
        // Comparing by reference each frame keeps RefreshItems from running on frames where the
        // children did not change.
        if ( !ArrayEquals( items, m_previousItems ) )
        {
            m_previousItems = items;
            m_dialog.RefreshItems( m_previousItems );
        }
    }

    static bool ArrayEquals( ItemIcon[] lhs, ItemIcon[] rhs )
    {
        // GetComponentsInChildren always gives an array, and m_previousItems is null only before
        // the first refresh, so the first Update always counts as a change.
        if ( lhs == null && rhs != null || lhs != null && rhs == null )
        {
            return false;
        }
        if ( lhs.Length != rhs.Length )
        {
            return false;
        }
        for ( int i = 0; i < lhs.Length; ++i )
        {
            if ( !ReferenceEquals( lhs[i], rhs[i] ) )
            {
                return false;
            }
        }
        return true;
    }

}
