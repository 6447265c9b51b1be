/*
 * Defines the message that parts of the application pass to one another: a sender tag, an event
 * kind and an optional payload. All three values are set once in the constructor, and the private
 * setters keep them fixed after that. Data is untyped, so each receiver must know which payload
 * type goes with each Event.
 */
using System;

namespace Utils
{
    public class ApplicationEventArgs : EventArgs
    {
        /// <summary>
        /// Tags that name the sender. No values are assigned, so members are numbered from 0 in
        /// declaration order, and inserting one renumbers every later member.
        /// </summary>
        public enum EventSrc
        {
            MainWindow,
            ResultViewerWindow,
            WellSelectorWindow,
            MainMenuPrompt,
            SortingPrompt,
            ResultPlatesWindow,
            DeviceInfoTabView,
            DeviceProtocolsTabView,
            DeviceResultsTabView,
            DevicesTabView,
            DeviceUploadProtocolView,
            DeviceProtocolUploadView,
            MainTabControl,
            MyProtocolsTabView,
            MyResultsTabView,
            Protocol_TabControl_View,
            Protocol_General_Control,
            Protocol_Plate_Control,
            Protocol_Duration_Control,
            Protocol_Filter_Control,
            Protocol_Temperature_Control,
            Protocol_Shaking_Control,
            Protocol_Summary_Control,
            ResultTabControl,
            SettingsPageView,
            DeviceSettingsPageView,
            WellManagerControl,
            PlateLayoutControl,
            ResultControlTabView,
            DeviceInfoControl,
            MainWindow_NotificationTimer,
            DeviceManager,
            DatabaseManager,
            SettingsManager,
            IHwDevice,
            PlateControl_Honeycomb,
            ExecutionStatusEngine,
            SUBJECT_DEVICE_MANAGER,
            SUBJECT_PROTOCOL_EDITOR,
            SUBJECT_SELECTED_DEVICE,
            RESUTLS,
            COLOR_DISPLAY,
            DESIGN_DISPLAY,
        }

        /// <summary>
        /// The group comments only mark where events are used, and the members from
        /// EVENT_DEVICE_STATUS_CHANGED onward have none. Numbering also follows declaration order
        /// here.
        /// </summary>
        public enum EventType
        {
            // DeviceManager events
            DEVICE_ADDED,
            DEVICE_REMOVED,
            FIRMWARE_UPGRADE_READY,

            // SortingPrompt events
            SORTING_A_Z,
            SORTING_Z_A,
            SORTING_LATEST_FIRST,
            SORTING_OLDEST_FIRST,

            // Settings events
            SETTING_CHANGED_LANGUAGE,

            // DeviceInfoControl events
            UPDATE_DEVICE_STATUS,

            // WellManagerControl events
            WELLS_SELECTED,
            WELL_SELECTED,

            // PlateControl
            WELL_NAME,

            // ResultPlatesWindow events
            CLOSE_RESULT_WINDOW,
            LIVE_RESULTS_CHANGED,

            // ResultTabControl events
            GET_RESULTS,

            //PlateLayoutControl events
            HIDE_WELL,

            //AddDeviceControl events
            CONNECT,
            ADD_DEVICE,
            CANCEL,

            // Duration 
            SHAKING_DURATION,
            SHAKING_RECOVERY,
            SHAKING_INTERVAL,
            MEAS_DURATION,
            MEAS_INTERVAL,

            EVENT_DEVICE_STATUS_CHANGED,
            RESULT_READ_FROM_DEVICE,
            WellChangedOnEmptyplate,
            WellDoubleClickedOnEmptyplate,
            ProtocolTemperatureChange,
            EVENT_SAVE_PROTOCOL,
            EVENT_DELET_PROTOCOL,
            EVENT_NEW_PROTOCOL_CREATED,
            EVENT_BACKUP_IMPORTED,
            EVENT_DEVICE_CONFIGURATION_CHANGED,
            EVENT_START_DEVICE_REBOOT,
            ActiveDeviceClosed,
            ResultsListUpdated
        }

        /// <summary>
        /// Events with no payload can leave out data, so receivers must expect Data to be null.
        /// </summary>
        public ApplicationEventArgs(EventSrc src, EventType type, object data = null)
        {
            this.Source = src;
            this.Event = type;
            this.Data = data;
        }

        public EventSrc Source { get; private set; }

        public EventType Event { get; private set; }

        /// <summary>
        /// A value type passed here is boxed, so an int payload must be unboxed as int. Unboxing it
        /// as long, for example, throws.
        /// </summary>
        public object Data { get; private set; }
    }
}
