/*
 * Callback contract a client implements and assigns to IWelvoLor.NotificationClient.
 */
namespace WelvoLor
{
    public interface IWelvoLorNotifyClient
    {
        void OnWelvoLorNotification(WelvoLorEvent ECEvent);
    }
}
