using System;
using App.Packing;
using Layouts;

namespace CardGame
{
    /// <summary>
    /// Records the table's sessions (start, each start of play, end) in a log when recording is
    /// switched on (Enabled); off, the table drops its recorder.
    /// </summary>
    public class ReplayRecorder
    {
        public static bool Enabled;

        private readonly DeviceProfile device;
        private readonly Logger2 log;
        private bool open;
        private int sessions;

        public ReplayRecorder(DeviceProfile device)
        {
            this.device = device;
            log = new Logger2(null, null, null, 0, false);
        }

        public void Open()
        {
            open = Enabled;
            if (open)
            {
                log.Info(DateTime.Now.ToString("o"));
            }
        }
        public void A() => Open();

        public bool IsOpen() => open;
        public bool a() => IsOpen();

        public void MarkSession()
        {
            if (open)
            {
                sessions++;
                log.Info(sessions.ToString() + ' ' + device.TotalSeconds.ToString());
            }
        }
        public void b() => MarkSession();

        public void Close()
        {
            if (open)
            {
                log.Info(sessions.ToString());
            }
            open = false;
        }
        public void C() => Close();
    }
}
