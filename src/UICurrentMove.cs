/*
 * Each frame this refreshes a HUD panel with the moves-remaining text and the next grid item's
 * highlighted sprite, pulsed by the grid's timer, plus that piece's localized placement hint.
 * Start stores a sentinel in originalScale so that the first Update records the image's scale.
 */
using UnityEngine;

/// <summary>
/// Displays the current move for the player.
/// </summary>
class UICurrentMove : MonoBehaviour
{
    public WrapText placementText;
    public WrapText movesRemainingText;
    public GameObject image; public UICurrentMove counterpart;
    public bool unlimited;

    private Vector3 originalScale;

    void Start()
    {
        // float.MinValue in x marks the scale as not yet recorded, and Update replaces it with the
        // image's localScale on its first pass.
        originalScale.x = float.MinValue;
        originalScale.y = -1.0f;
        originalScale.z = -1.0f;
    }

    void Update()
    {
        if (originalScale.x == float.MinValue)
            originalScale = image.transform.localScale;

        if (movesRemainingText)
        {
            if (!unlimited)
            {
                movesRemainingText.text = Localize.Instance.FormatText("MovesRemaining", GameState.Instance.MovesRemaining);
            }
            else
            {
                movesRemainingText.text = Localize.Instance.GetText("MovesRemainingUnlimited");
            }
        }

        GameItem nextItem = GameGrid.Instance.NextItem;
        // With no next item the moves text is still updated, but the sprite and placement hint
        // keep their previous values.
        if (nextItem == null)
            return;

        if (nextItem.Piece != GamePieces.ID.None)
        {
            Sprite sprite = GameState.Instance.GetSpriteHighlight(nextItem.RenderPiece);
            sprite.ShowOnAtMaxSize(image.GetComponent<Renderer>(), originalScale.x);

            // The scale is multiplied by 1 plus the pulse position, so a position of 0.2 enlarges
            // the image by 20%.
            image.transform.localScale *= 1 + GameGrid.Instance.PulseTimer.Position;
        }

        // The piece ID is lowercased to find its sub-database, and a missing entry leaves the
        // placement text unchanged.
        var db = GameDatabase.Instance.PieceDB.GetSubDB(nextItem.Piece.ToString().ToLower());
        if (db != null && placementText)
            placementText.text = db.GetLocalizedStringValue("placement");
    }
}
