/*
 * Shows or hides an area's Image on Awake according to show, and can snap the area into one
 * quarter of its parent's rect. ApplyPreset sizes the area to half the parent's width and height,
 * pins both anchors to the chosen corner, then offsets it inward by half its size. Choose matches
 * no case, so it leaves the rect unchanged.
 */
using UnityEngine;

[System.Serializable]
public class ETCArea : MonoBehaviour
{
    public bool show = true;
    public enum AreaPreset
    {
        Choose,
        TopLeft,
        TopRight,
        BottomLeft,
        BottomRight,
    }

    public void Awake()
    {
        // Only the Image is toggled, so a hidden area keeps its GameObject and children active.
        GetComponent<UnityEngine.UI.Image>().enabled = show;
    }

    public void ApplyPreset(AreaPreset preset)
    {
        // The parent must carry a RectTransform, because all sizes below are taken from its rect.
        RectTransform cParent = this.transform.parent.GetComponent<RectTransform>();
        switch (preset)
        {
            // Example: a parent of 800 by 600 gives a 400 by 300 area anchored at the top-right
            // corner, with anchoredPosition (-200, -150).
            case AreaPreset.TopRight:
                this.rectTransform().anchoredPosition = new Vector2(cParent.rect.width / 4, cParent.rect.height / 4);
                // Sizes are set while the old anchors still apply, before the corner anchors are
                // assigned on the next lines.
                this.rectTransform().SetSizeWithCurrentAnchors(RectTransform.Axis.Horizontal, cParent.rect.width / 2);
                this.rectTransform().SetSizeWithCurrentAnchors(RectTransform.Axis.Vertical, cParent.rect.height / 2);
                this.rectTransform().anchorMin = new Vector2(1, 1);
                this.rectTransform().anchorMax = new Vector2(1, 1);
                // This reads sizeDelta, which equals the rect size only once anchorMin and
                // anchorMax coincide, as they now do.
                this.rectTransform().anchoredPosition = new Vector2(-this.rectTransform().sizeDelta.x / 2, -this.rectTransform().sizeDelta.y / 2);
                break;
            case AreaPreset.TopLeft:
                this.rectTransform().anchoredPosition = new Vector2(-cParent.rect.width / 4, cParent.rect.height / 4);
                this.rectTransform().SetSizeWithCurrentAnchors(RectTransform.Axis.Horizontal, cParent.rect.width / 2);
                this.rectTransform().SetSizeWithCurrentAnchors(RectTransform.Axis.Vertical, cParent.rect.height / 2);
                this.rectTransform().anchorMin = new Vector2(0, 1);
                this.rectTransform().anchorMax = new Vector2(0, 1);
                this.rectTransform().anchoredPosition = new Vector2(this.rectTransform().sizeDelta.x / 2, -this.rectTransform().sizeDelta.y / 2);

                break;
            case AreaPreset.BottomRight:
                this.rectTransform().anchoredPosition = new Vector2(cParent.rect.width / 4, -cParent.rect.height / 4);
                this.rectTransform().SetSizeWithCurrentAnchors(RectTransform.Axis.Horizontal, cParent.rect.width / 2);
                this.rectTransform().SetSizeWithCurrentAnchors(RectTransform.Axis.Vertical, cParent.rect.height / 2);
                this.rectTransform().anchorMin = new Vector2(1, 0);
                this.rectTransform().anchorMax = new Vector2(1, 0);
                this.rectTransform().anchoredPosition = new Vector2(-this.rectTransform().sizeDelta.x / 2, this.rectTransform().sizeDelta.y / 2);
                break;
            case AreaPreset.BottomLeft:
                this.rectTransform().anchoredPosition = new Vector2(-cParent.rect.width / 4, -cParent.rect.height / 4);
                this.rectTransform().SetSizeWithCurrentAnchors(RectTransform.Axis.Horizontal, cParent.rect.width / 2);
                this.rectTransform().SetSizeWithCurrentAnchors(RectTransform.Axis.Vertical, cParent.rect.height / 2);
                this.rectTransform().anchorMin = new Vector2(0, 0);
                this.rectTransform().anchorMax = new Vector2(0, 0);
                this.rectTransform().anchoredPosition = new Vector2(this.rectTransform().sizeDelta.x / 2, this.rectTransform().sizeDelta.y / 2);
                break;
        }
    }
}
