/*
 * Static events through which the search and the loaded screens report to the main window. Each
 * Raise method calls its event only when a handler is attached, so raising one with no subscriber
 * does nothing.
 */
using System;

namespace LANNOTRA
{
    /// <summary>
    /// Carries what the search, the loaded screens and the error paths report to the main window.
    /// </summary>
    public class EventCenter
    {
        public delegate void SearchingProgressHandler(CIO io);
        public delegate void IOFoundEventHandler(CIO io);
        public delegate void ChangeAddressHandler(byte aa);
        public delegate void ExceptionHandler(string exceptionSource, string msg);
        public delegate void FormActivatedHandler(string id, IntPtr handle);

        public static event SearchingProgressHandler SearchingEvent;
        public static event IOFoundEventHandler FindIOEvent;
        public static event ChangeAddressHandler updateAddressEvent;
        public static event ExceptionHandler ExceptionEvent;
        public static event FormActivatedHandler FormActivatedEvent;

        public static void Raise(string exceptionSource, string msg)
        {
            if (ExceptionEvent != null) ExceptionEvent(exceptionSource, msg);
        }
        /// <summary>
        /// Utility.Try raises this before each $AAM try, with the address and slot already set on
        /// io.
        /// </summary>
        public static void RaiseSearching(CIO io)
        {
            if (SearchingEvent != null) SearchingEvent(io);
        }
        /// <summary>
        /// Raised after a module has answered, with io.module filled in.
        /// </summary>
        public static void RaiseFindIO(CIO io)
        {
            if (FindIOEvent != null) FindIOEvent(io);
        }
        public static void RaiseUpdateAddress(byte aa)
        {
            if (updateAddressEvent != null) updateAddressEvent(aa);
        }
        /// <summary>
        /// Utility.LoadIO raises this each time a loaded configuration screen is activated, passing
        /// the form's Name and window handle.
        /// </summary>
        public static void RaiseFormActivated(string id, IntPtr handle)
        {
            if (FormActivatedEvent != null) FormActivatedEvent(id, handle);
        }
    }
}
