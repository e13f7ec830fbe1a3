/*
 * Decorates another notifications controller: reads pass straight through, and each set is
 * forwarded first and then reported to Phantasm.
 */
namespace VeldeNia.TripleTown
{
  class NotificationsWatcher : INotificationsController {
    INotificationsController m_decoratedController;

    public NotificationsWatcher(INotificationsController decoratedController) {
      m_decoratedController = decoratedController;
    }

    public bool IsNotificationsEnabled {
      get {
        return m_decoratedController.IsNotificationsEnabled;
      }
    }

    public void SetIsNotificationsEnabled(bool isEnabled) {
      m_decoratedController.SetIsNotificationsEnabled(isEnabled);

      // Runs after the change so the reported state, read back through the factory, reflects the
      // new value.
      PhantasmBinding.UpdateNotificationsState();
    }
  }
}
