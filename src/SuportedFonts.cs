/*
 * This only holds fonts, font materials and bitmap font prefabs set in the inspector, with no
 * logic.
 */
using UnityEngine;

public class SuportedFonts : MonoBehaviour
{
    public Font[] fontGui;
    public Font[] fontScena;
    public Font[] fontInterfete;
    public Material[] materialFontScena;
    public GameObject[] bitmapFontPrefabs;
}
