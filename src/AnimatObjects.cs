using DG.Tweening;
using UnityEngine;

/// <summary>
/// Flashes a piece while blinking is set; the fade to full alpha only times each step, as the scale
/// tween does in Lighting.
/// </summary>
public class AnimatObjects : MonoBehaviour
{
    public bool blinking;

    public void BlinkingObject()
    {
        Renderer rend = GetComponent<Renderer>();
        if (!blinking)
        {
            rend.enabled = true;
            return;
        }
        rend.enabled = !rend.enabled;
        rend.material.DOFade(1, 0.25f).OnComplete(() =>
        {
            BlinkingObject();
        });
    }
}
