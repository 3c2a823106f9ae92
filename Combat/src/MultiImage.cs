using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Image whose sprite is picked by index from a list, e.g. alternating list rows and the player's own row.
/// </summary>
public class MultiImage : MonoBehaviour
{
    public Sprite[] m_sprites = new Sprite[0];

    /// <summary>
    /// An index past the list leaves the image unchanged.
    /// </summary>
    public void SetSprite(int index, bool nativeSize = false)
    {
        if (index < 0 || index >= m_sprites.Length)
            return;

        Image image = GetComponent<Image>();
        image.sprite = m_sprites[index];
        if (nativeSize)
            image.SetNativeSize();
    }
}
