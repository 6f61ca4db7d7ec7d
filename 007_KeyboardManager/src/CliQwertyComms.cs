using System;
using System.Threading;
using System.Runtime.InteropServices;

namespace KeyboardManager {

   // CliQwertyComms
   //    Managed wrappers around a Qwerty type keyboard.
public partial class CliQwertyComms : IKeyboardComms {

   public virtual void StartCommunications()
   {
      m_pThread = new Thread( new ThreadStart(StartThread) );
      m_pThread.IsBackground = true;
      if(m_pThread != null)
         m_pThread.Start();
      else
         StartThread();
   }

   // StopCommunications
   //    this call is not return until all processing has stopped
   //
   [return: MarshalAs(UnmanagedType.U1)]
   public unsafe virtual bool StopCommunications()
   {
      bool status = NativeMethods.CliQwertyComms_StopCommunications( m_pQwertyComms );

      if(!status && m_pThread != Thread.CurrentThread && m_pThread != null)
         m_pThread.Abort();

      else if(m_pThread != null && m_pThread.IsAlive && m_pThread != Thread.CurrentThread)
          m_pThread.Join();

      return status;
   }

   // CanPause
   //    can this type of keyboard pause communications
   //
   // Returns:
   //    bool - true if communications can pause
   //
   [return: MarshalAs(UnmanagedType.U1)]
   public virtual bool CanPause()
   {
      return true;
   }

   // PauseCommunications
   //    pause communications with this type of keyboard
   //
   // Returns:
   //    bool - true if successful
   //
   [return: MarshalAs(UnmanagedType.U1)]
   public unsafe virtual bool PauseCommunications()
   {
      return NativeMethods.CliQwertyComms_PauseCommunications( m_pQwertyComms );
   }

   // ResumeCommunications
   //    resume paused communications with this type of keyboard
   //
   // Returns:
   //    bool - true of communications were previously paused
   //
   [return: MarshalAs(UnmanagedType.U1)]
   public unsafe virtual bool ResumeCommunications()
   {
      return NativeMethods.CliQwertyComms_ResumeCommunications( m_pQwertyComms );
   }

   // CanSend
   //    can this type of keyboard send commands
   //
   // Returns:
   //    bool - true of if commands can be sent
   //
   [return: MarshalAs(UnmanagedType.U1)]
   public virtual bool CanSend()
   {
      return false;
   }

   // Beep
   //    sound the keyboard's beeper
   //
   // Parameters:
   //    int duration
   //       how long the beeper should sound
   //
   public virtual void Beep(int duration)
   {
   }

   // DisplayCamera
   //    tell the keyboard to displayed the specified camera
   //
   // Parameters:
   //    int number
   //       the camera to display
   //
   public virtual void DisplayCamera(int number)
   {
   }

   // DisplaySite
   //    tell the keyboard to displayed the specified site
   //
   // Parameters:
   //    int number
   //       the site to display
   //
   public virtual void DisplaySite(int number)
   {
   }

   // PassCode
   //    used to pass codes between monitors
   //
   // Parameters:
   //    bool enable
   //       determines the action to be performed
   //
   public virtual void PassCode([MarshalAs(UnmanagedType.U1)] bool enable)
   {
   }

   // EnterPlaybackMode
   //    put the keyboard into playback mode
   //
   public virtual void EnterPlaybackMode()
   {
   }

   // DisplayString
   //    display a string on the keyboard
   //   
   // Parameters:
   //    string message
   //       the string to display
   //
   public virtual void DisplayString(int xCoordinate, int yCoordinate, string message)
   {
   }

   // ClearDisplay
   //    clear the keyboard's display
   //   
   public virtual void ClearDisplay()
   {
   }

   // Id
   //    return the keyboard's unique id
   //
   // Returns:
   //    Guid - the specified keyboard's id
   //
   public virtual Guid Id {
      get
      {
         return m_pKeyboard.Id;
      }
   }

   // ActiveMonitor
   //    get/set the active monitor
   public virtual int ActiveMonitor {
      get
      {
         return m_pKeyboard.ActiveMonitor;
      }
      set
      {
         m_pKeyboard.ActiveMonitor = value;
      }
   }

   // CleanUp
   //    release all managed and unmanaged memory
   //
   private unsafe void CleanUp()
   {
      QwertyComms* pNativeQwertyComms = m_pQwertyComms;
      if(pNativeQwertyComms != null)
      {
         NativeMethods.QwertyComms_Cleanup( pNativeQwertyComms );

         NativeMethods.delete ( pNativeQwertyComms );
      }

      IDisposable pKeyboard = m_pKeyboard;
      if(pKeyboard != null) {
         pKeyboard.Dispose();
      }

      m_pQwertyComms = null;
      m_pKeyboard = null;
   }

   protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
   {
      if(disposing)
      {
         CleanUp();
      }
      else
      {
         CleanUp();
      }
   }

   public void Dispose()
   {
      Dispose(true);

      GC.SuppressFinalize(this);
   }

   private CliKeyboard m_pKeyboard;
   private KeyboardCommsError m_pOnError;
   private Thread m_pThread;
   private unsafe QwertyComms* m_pQwertyComms;
}
}
