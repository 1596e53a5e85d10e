// Stand-in for the periphery observer (Dial.Catalogues.PeripheryObserver) of the catalogue maker's outside library "Dial":
// it watches the design program that the catalogue sends luminaires to. Here the design program counts as running while
// its folder (Landeno.Ralneren.LuminaireDataTools.DesignProgramHost.Folder) exists.
using System;
using System.Threading;
using Dial.Catalogues.PeripheryObserver.EventArgs;
using Dial.Catalogues.PeripheryObserver.PeripheryWatchers;
using Landeno.Ralneren.LuminaireDataTools;

namespace Dial.Catalogues.PeripheryObserver
{
    public enum PeripheryState
    {
        Changed,
        Unchanged,
        NotRunning
    }

    /// <summary>
    /// Asks its watcher on a background thread every interval and reports the state each time.
    /// </summary>
    public class TimedNotifyer
    {
        private DialuxWatcher _watcher;

        public int IntervalMilliSeconds { get; set; }

        public event EventHandler<PeripheryNotificationEventArgs> PeripheryChanged;

        public void SetPeripheryWatcher(DialuxWatcher watcher)
        {
            _watcher = watcher;
        }

        public void Start()
        {
            new Thread(Poll) { IsBackground = true }.Start();
        }

        private void Poll()
        {
            while (true)
            {
                Thread.Sleep(IntervalMilliSeconds);
                try
                {
                    PeripheryChanged?.Invoke(this, new PeripheryNotificationEventArgs(_watcher.GetState()));
                }
                catch (InvalidOperationException)
                {
                    // A window without a handle (not yet created, or already closed) can't take the report; the next poll tries again.
                }
            }
        }
    }
}

namespace Dial.Catalogues.PeripheryObserver.EventArgs
{
    public class PeripheryNotificationEventArgs : System.EventArgs
    {
        public PeripheryNotificationEventArgs(PeripheryState peripheryState)
        {
            PeripheryState = peripheryState;
        }

        public PeripheryState PeripheryState { get; private set; }
    }
}

namespace Dial.Catalogues.PeripheryObserver.PeripheryWatchers
{
    /// <summary>
    /// Watches the design program: Changed when it has just started, Unchanged while it goes on running, NotRunning otherwise.
    /// </summary>
    public class DialuxWatcher
    {
        private bool _wasRunning;

        public PeripheryState GetState()
        {
            bool running = DesignProgramHost.IsRunning;
            PeripheryState state = !running ? PeripheryState.NotRunning : _wasRunning ? PeripheryState.Unchanged : PeripheryState.Changed;
            _wasRunning = running;
            return state;
        }
    }
}
