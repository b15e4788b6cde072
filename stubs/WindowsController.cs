// Stand-in for the host's power control: the program asks it to shut the PC down after an
// encode. Powering off is not rebuilt here; the request is written to the log and nothing else
// happens.
namespace FENSALIO
{
    public enum RestartOptions
    {
        LogOff,
        PowerOff,
        Reboot,
        ShutDown,
        Suspend,
        Hibernate
    }

    public static class WindowsController
    {
        public static void ExitWindows(RestartOptions how, bool force)
        {
            Logger.Log("WindowsController", LogLevel.Info, string.Format("ExitWindows({0}, force={1}) angefordert - Stand-in, der PC wird nicht ausgeschaltet", how, force));
        }
    }
}
