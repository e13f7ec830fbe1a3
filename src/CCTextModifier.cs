/*
 * Base asset for text modifiers; UpdateAllCCText refreshes every loaded CCText whose Modifier is
 * this instance.
 */
using UnityEngine;

public abstract class CCTextModifier : ScriptableObject {
  public abstract void Modify(CCText text);

  public void UpdateAllCCText() {
    CCText[] allText = (CCText[])FindObjectsOfType(typeof(CCText));
    foreach (CCText ccText in allText) {
      if (ccText.Modifier == this) {
        ccText.UpdateText();
      }
    }
  }
}
