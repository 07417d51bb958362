using UnityEngine;
/// <summary>
/// Keep the order and count aligned with the four-entry arrays in HexCard.
/// </summary>
public enum CardType { Manufacturing, Marketing, Administration, Sales }
