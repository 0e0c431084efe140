using System;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using System.Windows.Media;

using uFdiUIP.Core.Log;
using uFdiUIP.Core.Device;
using uFdiUIP.Core.Util;
using uFdiUIP.Core.Data;
using uFdiUIP.Core.Common;


namespace LMTxxx_WaveformUIP.Control
{    
    public class WindowControl : Window , IDisposable
    {
        #region MEMBER_VARIABLES

        protected ILogger _Logger     = null;
      

        #endregion MEMBER_VARIABLES


        #region CONSTRUCTORS

        public WindowControl(IDeviceModel device)
        {
            // Throws when device is null; the logger is required for the error paths below.
            _Logger  = device.Logger;

            Application currentApp = Application.Current;
            if (null != currentApp)
            {

                // To get the Application Icon and assigned to Window Icon:
                object iconValue = currentApp.TryFindResource("ApplicationIcon");

                if (null == iconValue)
                {
                    _Logger.Error("WindowControl :: Application could not find Application Icon");
                }
                else
                {
                    Icon = iconValue as ImageSource;
                }

                // To set the Window Owner
                if ((null != currentApp.Windows) && (0 < currentApp.Windows.Count))
                {
                    // The first application window owns this one, unless it is this window itself.
                    Window ownerWindow = currentApp.Windows[0];
                    if (this != ownerWindow)
                    {
                        Owner = ownerWindow;
                    }
                }
                else
                {
                    // Reached when the application has no windows yet, so the window opens without
                    // an owner.
                    _Logger.Error("WindowControl :: Failed to typecast Application Icon as ImageSource. Icon is Null.");
                }
            }

            //To Show this window in system window TaskBar
            ShowInTaskbar       = true;
            ResizeMode          = ResizeMode.NoResize;
            SizeToContent       = SizeToContent.WidthAndHeight; 
            WindowStartupLocation = WindowStartupLocation.CenterScreen;

            // To Load Events         
            Loaded              += WindowLoaded;
            Closing             += WindowClosing;
            Unloaded            += WindowUnloaded;
            KeyDown             += WindowKeyDown;
            Closed              += WindowClosed;


            //To Show this window on top all window and Focus
            Activate();
            Focus();

        }


        #endregion CONSTRUCTORS


        #region EVENT_HANDLERS

       
        //==========================================================================
        // FUNCTION: Dispose
        //-----------------------------------------------------------------
        ///
        /// <summary>
        ///    Releases the window event handlers and forces a garbage collection. 
        /// </summary>
        ///
        //==========================================================================
        public void Dispose()
        {
            // Release managed resources
            Dispose(true);
            // Forces a full collection after detaching handlers; the call blocks until that
            // collection finishes.
            GC.Collect();
            GC.WaitForFullGCComplete();
        }

        /// <summary>
        /// Detaching twice is harmless, since removing a handler that is not attached does nothing.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (disposing) // release managed resources
            {
                Loaded          -= WindowLoaded;               
                KeyDown         -= WindowKeyDown;
                Closing         -= WindowClosing;
                Closed          -= WindowClosed;
                Unloaded        -= WindowUnloaded;
            }
        }
        //-----------------------------------------------------------------
        ///
        /// <summary>
        ///    This function is called when the window is Loaded and visible
        ///    to the user. 
        ///    Any startup tasks like initializing the controls on window
        ///    should be done here.
        /// </summary>
        ///
        //-----------------------------------------------------------------
        public virtual void WindowLoaded(object sender, RoutedEventArgs e)
        {
        }
        //-----------------------------------------------------------------
        ///
        /// <summary>
        ///    This function is called when a key gets
        ///    pressed, it closes the window on Escape.
        /// </summary>
        ///
        //-----------------------------------------------------------------
        public virtual void WindowKeyDown( object sender , KeyEventArgs e)
        {
            if (Key.Escape == e.Key)
            {
                Close();
            }
        }
        //-----------------------------------------------------------------
        ///
        /// <summary>
        ///    This function is called when the Window getting closed.
        /// </summary>
        ///
        //-----------------------------------------------------------------
        public virtual void WindowClosing(object sender, CancelEventArgs e)
        {
        }
        //-----------------------------------------------------------------
        ///
        /// <summary>
        ///    This function is called when the user closes the window. 
        /// </summary>
        ///
        //-----------------------------------------------------------------
        public virtual void WindowClosed(object sender, EventArgs e)
        {
        }
        //-----------------------------------------------------------------
        ///
        /// <summary>
        ///    This function is called when the Window Unloaded.
        /// </summary>
        ///
        //-----------------------------------------------------------------
        public virtual void WindowUnloaded(object sender, RoutedEventArgs e)
        {
            // Loaded and KeyDown stay attached until Dispose is called.
            Closing -= WindowClosing;
            Unloaded -= WindowUnloaded;
            Closed -= WindowClosed;
        }


        #endregion EVENT_HANDLERS
    }


}
