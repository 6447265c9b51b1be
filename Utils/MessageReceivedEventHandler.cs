/*
 * Sets the handler shape subscribers match: one ApplicationEventArgs, no return value.
 */
namespace Utils {
    public delegate void MessageReceivedEventHandler(ApplicationEventArgs e);
}
