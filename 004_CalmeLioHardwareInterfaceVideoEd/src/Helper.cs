/*
 * Wraps calls on the shared ClientServerConnection instance for three tasks: saving an object,
 * updating fields of a stored object, and sending a Notify request to the client interface engine.
 * Each wrapper checks the returned ServerResult for a Fault and then for an Exception. On either,
 * it traces the problem and throws ServerComponentException, so callers only get results that
 * carry neither. The dictionary overload splits its input into parallel arrays and delegates to
 * the array overload.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using SoftwareHouse.CrossFire.Common.Core;
using SoftwareHouse.CrossFire.Common.DataServiceLayer;
using SoftwareHouse.CrossFire.Common.Objects;
using SoftwareHouse.CrossFire.Common.ClientInterfaceLayer;
using SoftwareHouse.CrossFire.Common.LogMessageFormats;


namespace CalmeLio.HardwareInterface.VideoEdge4.HardwareInterface
{
    internal static class Helper
    {
        /// <summary>
        /// persist object to db.
        /// </summary>
        /// <param name="objectToPersist">saving object </param>
   
        /// <returns>returns server result object</returns>
        internal static ServerResult PersistObject(object objectToPersist)
        {
            // The runtime type is passed, not the declared object type. A null argument fails here
            // with NullReferenceException before any server call.
            ServerResult result = ClientServerConnection.Instance.PersistObject(objectToPersist, objectToPersist.GetType());
            // Fault is checked before Exception, so when both are set only the fault's message is
            // reported, with no inner exception.
            if (result.Fault != null)
            {
                // The trace class's static constructor sets its switch to Error, so this
                // verbose-only overload writes nothing, and the throw below is what surfaces the
                // failure.
                VideoEdge4ServerComponentTrace.WriteLine(result.Fault);
                throw new ServerComponentException("Data access Error: " + result.Fault.Message);
            }
            if (result.Exception != null)
            {
                VideoEdge4ServerComponentTrace.WriteLine(result.Exception.Message);
                throw new ServerComponentException("Data access Error: " + result.Exception.Message, result.Exception);
            }
            return result;
        }

        /// <summary>
        /// Updates the object to DB.
        /// </summary>
        /// <param name="key">The key.</param>
        /// <param name="keys">The keys.</param>
        /// <param name="values">The values.</param>
        /// <returns>Returns server result object</returns>
        internal static ServerResult UpdateObjectToDb(ObjectKey key, string[] keys, object[] values)
        {
            ServerResult serverResult = ClientServerConnection.Instance.UpdateObject(key, keys, values);
            if (serverResult.Fault != null)
            {
                VideoEdge4ServerComponentTrace.WriteLine(serverResult.Fault);
                throw new ServerComponentException("Data access Error: " + serverResult.Fault.Message);
            }
            if (serverResult.Exception != null)
            {
                VideoEdge4ServerComponentTrace.WriteLine(serverResult.Exception.Message);
                throw new ServerComponentException("Data access Error: " + serverResult.Exception.Message, serverResult.Exception);
            }
            return serverResult;
        }

        /// <summary>
        /// Updates the object to DB.
        /// </summary>
        /// <param name="key">The key.</param>
        /// <param name="updatePackage">The update package.</param>
        /// <returns>Returns server result object</returns>
        internal static ServerResult UpdateObjectToDb(ObjectKey key, Dictionary<string, object> updatePackage)
        {
            // Dictionary Keys and Values enumerate in the same order, so the arrays stay
            // index-aligned, e.g. {"Name":"Cam1","Port":80} becomes [Name, Port] and [Cam1, 80].
            return UpdateObjectToDb(key, updatePackage.Keys.ToArray(), updatePackage.Values.ToArray());
        }

        /// <summary>
        /// Sends the operation.
        /// </summary>
        /// <param name="ob">The ob.</param>
        /// <param name="arg">The arg.</param>
        internal static void SendOperation(DataServiceObject ob, EventArgs arg)
        {
            // Requests the Notify operation under IClientInterfaceEngine's full type name with ob
            // and arg, and only checks the result for errors.
            ServerResult result = ClientServerConnection.Instance.ServiceRequest(typeof(IClientInterfaceEngine).FullName, "Notify", ob, arg, true);
            if (result.Fault != null)
            {
                VideoEdge4ServerComponentTrace.WriteLine(result.Fault);
                // The "SendOperation: " prefix sets notification failures apart from the "Data
                // access Error: " persistence failures.
                throw new ServerComponentException("SendOperation: " + result.Fault.Message);
            }
            if (result.Exception != null)
            {
                VideoEdge4ServerComponentTrace.WriteLine(result.Exception.Message);
                throw new ServerComponentException("SendOperation: " + result.Exception.Message, result.Exception);
            }
        }

    }
}
