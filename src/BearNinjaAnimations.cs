/*
 * Draws ninja bears on their own sprite layer, using the same dirty-flag scheme as BearAnimations.
 * Update advances every bear's animation, but only a ninja that advanced or plays a video marks
 * the layer dirty and has its animation size set to 20 by 17. When dirty, it clears all sprites
 * and redraws only the ninja bears.
 */
using UnityEngine;

internal class BearNinjaAnimations : SpriteRender {

  private static BearNinjaAnimations s_BearAnim;
  public static BearNinjaAnimations Instance { get { return s_BearAnim; } }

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
            if (item.IsNinja) {
              dirtyAnimations = true;
              item.Bear.AdjustAnimationWidthHeight(20f, 17f);
            }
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
        if (item.IsBear && item.IsNinja) {
          item.DrawItem();
          stillDirty |= item.Bear.IsVideoPlaying;
        }
        // Any animating grid item, bear or not, keeps this layer redrawing next frame.
        stillDirty |= item.IsAnimating;
      }
    }
    dirtyAnimations = stillDirty;
  }
}
