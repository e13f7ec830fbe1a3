namespace VeldeNia.TripleTown
{
  /// <summary>Whether the player gets notifications, and the switch for it.</summary>
  public interface INotificationsController {
    bool IsNotificationsEnabled { get; }
    void SetIsNotificationsEnabled(bool isEnabled);
  }
}
