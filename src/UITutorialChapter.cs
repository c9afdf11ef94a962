using UnityEngine;

/// <summary>
/// One page of the tutorial popup.
/// </summary>
public class UITutorialChapter : MonoBehaviour
{
    public int chapterIndex;
}
