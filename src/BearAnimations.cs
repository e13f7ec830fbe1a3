/*
 * Redraws the non-ninja bear sprites from the game grid only when something has changed. Each
 * Update first advances every bear's animation and marks the layer dirty if one advanced or plays
 * a video. When dirty, it clears all sprites and redraws every non-ninja bear.
 */
using UnityEngine;


internal class BearAnimations : SpriteRender {

  private static BearAnimations s_BearAnim;
  public static BearAnimations Instance { get { return s_BearAnim; } }

  private bool dirtyAnimations = true;
  private GameGrid grid;

  public void ForceRefresh() {
    dirtyAnimations = true;
  }

  void Start() {
    s_BearAnim = this;
    DontDestroyOnLoad(gameObject);
    Setup(50); // inside the camera, bear anims always go behind the GUI
  }

  void Update() {
    if (grid == null) {
      grid = GameGrid.Instance;
    }
    for (int y = 0; y < grid.Height; ++y) {
      for (int x = 0; x < grid.Width; ++x) {
        GameItem item = grid.GetPiece(x, y);
        if (item.IsBear) {
          if (item.Bear.AnimateBear() || item.Bear.IsVideoPlaying) {
            dirtyAnimations = true;
          }
        }
      }
    }
    if (!dirtyAnimations) {
      return;
    }
    bool stillDirty = false;
    ClearSprites();
    for (int y = 0; y < grid.Height; ++y) {
      for (int x = 0; x < grid.Width; ++x) {
        GameItem item = grid.GetPiece(x, y);
        if (item.IsBear && (!item.IsNinja) ) {
          item.DrawItem();
          stillDirty |= item.Bear.IsVideoPlaying;
        }
        stillDirty |= item.IsAnimating;
      }
    }
    // The layer stays dirty while any bear video plays or any grid item animates.
    dirtyAnimations = stillDirty;
  }
}
