using System;
using System.Windows.Forms;
using DeviceLib;
using Utils;

namespace ControlLibrary1
{
    /// <summary>
    /// A row of NumericUpDowns for one time span. Once SetProtocol has bound a protocol, a value
    /// the user changes sends mEvent from Protocol_Duration_Control; values set by code send nothing.
    /// </summary>
    public class DurationCtrl : UserControl
    {
        protected Protocol mProtocol;
        protected ApplicationEventArgs.EventType mEvent;

        protected NumericUpDown AddNud(int max)
        {
            NumericUpDown nud = new NumericUpDown { Maximum = max, Width = 42, Left = Controls.Count * 45 };
            nud.ValueChanged += Nud_ValueChanged;
            Controls.Add(nud);
            Height = nud.Height;
            Width = nud.Right;
            return nud;
        }

        private void Nud_ValueChanged(object sender, EventArgs e)
        {
            if (mProtocol != null && ContainsFocus)
                Factory.GetInstance().GetCommonMessageMediator().Send(new ApplicationEventArgs(ApplicationEventArgs.EventSrc.Protocol_Duration_Control, mEvent, mProtocol));
        }
    }
}
