using UnityEngine;

/// <summary>
/// The game's UI text.
/// </summary>
public class UIText : UnityEngine.UI.Text
{
}
