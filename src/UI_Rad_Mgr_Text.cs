/*
 * Fades a tk2d text mesh between strings. Update raises alpha while the shown text matches
 * targetText or the mesh is empty. Otherwise it fades the current string out and clears it, and
 * the next frame fades the new string in.
 */
using UnityEngine;

public class UI_Rad_Mgr_Text : MonoBehaviour
{
    public tk2dTextMesh mesh;

    public float targetAlpha;
    public string targetText;

    public Color targetColor;
    public float targetScale = 1;

    void Start()
    {
        mesh = GetComponent<tk2dTextMesh>();
        // targetScale and targetColor must be set before Start. Setting them right after
        // Instantiate works, because Start runs later.
        mesh.scale = new Vector3(targetScale, targetScale, 1f);
        mesh.color = targetColor;
    }

    void Update()
    {
        float currentAlpha = mesh.color.a;

        // && binds tighter than ||. When both strings are empty, this first branch runs and alpha
        // rises on empty text.
        if (targetText != string.Empty && mesh.text == string.Empty || targetText ==  mesh.text)
        {
            currentAlpha = Mathf.Lerp(currentAlpha, 1f, 0.2f);
            mesh.text = targetText;

            if (currentAlpha >= 0.95f)
            {
                currentAlpha = 1f;
                mesh.text = targetText;
            }
        }
        else if(targetText != mesh.text && mesh.text != string.Empty)
        {
            // This is a fixed 0.2 step per frame. From alpha 1 it takes 14 frames to reach 0.05 or
            // less, since 0.8^14 ≈ 0.044.
            currentAlpha = Mathf.Lerp(currentAlpha, 0f, 0.2f);

            if(currentAlpha <= 0.05f)
            {
                currentAlpha = 0f;
                mesh.text = string.Empty;
            }
        }

        mesh.color = new Color(mesh.color.r, mesh.color.g, mesh.color.b, currentAlpha);
    }
}
