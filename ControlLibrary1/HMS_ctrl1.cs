using DeviceLib;
using System.Windows.Forms;
using Utils;

namespace ControlLibrary1
{
    /// <summary>
    /// Hours, minutes and seconds of one of a protocol's time spans; SetProtocol names its message.
    /// </summary>
    public class HMS_ctrl1 : DurationCtrl
    {
        public NumericUpDown nudHours, nudMinute, nudSeconds;

        public HMS_ctrl1()
        {
            nudHours = AddNud(23);
            nudMinute = AddNud(59);
            nudSeconds = AddNud(59);
        }

        public void SetProtocol(Protocol protocol, ApplicationEventArgs.EventType type)
        {
            mProtocol = protocol;
            mEvent = type;
        }
    }
}
