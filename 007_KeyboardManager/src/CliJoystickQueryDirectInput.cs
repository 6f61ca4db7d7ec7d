/*
 * Gives the partial query class a dispose path: both Dispose overloads reach CleanUp, and
 * finalization is then suppressed.
 */
using System;
using System.Runtime.InteropServices;

namespace KeyboardManager {
   // CliJoystickQueryDirectInput
   //    this class manages a direct input query interface
   //
   public partial class CliJoystickQueryDirectInput : IDisposable {
#region IDisposable Members
   /// <summary>
   /// The disposing flag does not change behaviour; both branches call CleanUp.
   /// </summary>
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
#endregion
#region Member Variables
      private unsafe JoystickQueryDirectInput* m_pQuery;
#endregion
   }

}
