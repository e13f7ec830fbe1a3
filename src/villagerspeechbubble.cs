using UnityEngine;
using ID = GamePieces.ID;

/// <summary>
/// A speech bubble to be displayed above a villager.
/// </summary>
public class VillagerSpeechBubble : SpriteRender {

  private const float offsetY = 0.3f;
  /// <summary>
  /// Centres the item 0.05 above the bubble's centre, which sits at offsetY.
  /// </summary>
  private const float offsetImageY = 0.35f;

  static ID[] imageIDs = {
    ID.ITEM_BOMB,
    ID.ITEM_BUSH,
    ID.ITEM_BUSH2,
    ID.ITEM_CASTLE,
    ID.ITEM_CASTLE2,
    ID.ITEM_CATHEDRAL,
    ID.ITEM_CHURCH,
    ID.ITEM_CRATE,
    ID.ITEM_CRYSTAL,
    ID.ITEM_FLOATINGCASTLE,
    ID.ITEM_FLOATINGCASTLE2,
    ID.ITEM_GRASS,
    ID.ITEM_HOUSE,
    ID.ITEM_HOUSE2,
    ID.ITEM_HUT,
    ID.ITEM_HUT2,
    ID.ITEM_LARGETREASURE,
    ID.ITEM_MANSION,
    ID.ITEM_MANSION2,
    ID.ITEM_MOUNTAIN,
    ID.ITEM_ROCK,
    ID.ITEM_TOMBSTONE,
    ID.ITEM_TREASURE,
    ID.ITEM_TREE,
    ID.ITEM_TREE2
  };

  void Start () {
    // Space for 2 sprites.
    Setup(2);
    // Select an image to use.
    ID id = imageIDs[GameState.RandRange(0, imageIDs.Length - 1)];
    // Get the sprite.
    Sprite s = GameState.Instance.Skins.ResolveItemSprite(id);
    // Set the renderer's material.
    GetComponent<Renderer>().sharedMaterial = s.Material;
    SpriteSheetImage image = s.Image;
    // Get the speech bubble and image positions.
    SpriteSheetImage bubbleImage = s.Parent.GetSpriteImage("ui_alert_small");
    // Rect is a struct, so this is a copy. Only its size is kept, and it is re-centred on the
    // local origin.
    Rect bubble = bubbleImage.rect;
    bubble.x = 0;
    bubble.y = 0;
    bubble.x -= bubble.width/2;
    bubble.y -= bubble.height/2;
    bubble.y += offsetY;
    Rect img = image.rect;
    // Scale the image down.
    float scale = Mathf.Min(bubble.width / img.width, bubble.height / img.height) * 0.5f;
    img.x = 0;
    img.width *= scale;
    img.y = 0;
    img.height *= scale;
    img.x -= img.width/2;
    img.y -= img.height/2;
    img.y += offsetImageY;
    // Add the two sprites.
    AddSprite(bubble.xMin, bubble.yMin, bubble.xMax, bubble.yMax, 0f, ref bubbleImage.uvs);
    AddSprite(img.xMin, img.yMin, img.xMax, img.yMax, 0f, ref image.uvs);
  }
}
