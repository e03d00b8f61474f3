/*
 * A UI Text used for the icon glyphs of the interface (play, loading, day/night, lock, bug outline);
 * it shows its string as it is, like any other Text.
 */
using UnityEngine.UI;

public class TextUnicode : Text
{
}
