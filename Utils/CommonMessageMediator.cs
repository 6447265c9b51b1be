/*
 * Relays each message to every MessageReceived subscriber and logs it to the console.
 */
using System;

namespace Utils
{
    public class CommonMessageMediator
    {
        public event MessageReceivedEventHandler MessageReceived;

        public void Send(ApplicationEventArgs e)
        {
            // With no subscribers, the message is dropped without logging.
            if (this.MessageReceived != null)
            {
                Console.WriteLine(String.Format($"Message {e.Event} sent by {e.Source}"));
                this.MessageReceived(e);
            }
        }
    }
}
