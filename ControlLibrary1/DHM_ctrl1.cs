using DeviceLib;
using System.Windows.Forms;
using Utils;

namespace ControlLibrary1
{
    /// <summary>
    /// Days, hours and minutes of a protocol's measurement duration.
    /// </summary>
    public class DHM_ctrl1 : DurationCtrl
    {
        public NumericUpDown nudDays, nudHours, nudMinute;

        public DHM_ctrl1()
        {
            nudDays = AddNud(99);
            nudHours = AddNud(23);
            nudMinute = AddNud(59);
        }

        public void SetProtocol(Protocol protocol)
        {
            mProtocol = protocol;
            mEvent = ApplicationEventArgs.EventType.MEAS_DURATION;
        }
    }
}
