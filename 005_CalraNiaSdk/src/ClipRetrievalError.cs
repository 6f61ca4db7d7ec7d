/*
 * Names clip retrieval failure codes as a COM enum, numbered by position from 0.
 */
using System;
using System.Runtime.InteropServices;

namespace CalraNia.Sdk
{
    [Guid("337487B9-8D66-42CF-9579-7E093E166808")]
    public enum ClipRetrievalError
    {
        ClipRetrievalError_InvalidStorePath,
        ClipRetrievalError_SocketConnectFail,
        ClipRetrievalError_ExportCreateFail,
        ClipRetrievalError_OpenSessionFail,
        /// <summary>
        /// Pinned to 5, so no member has 4, and the members after it run from 6 to 12.
        /// </summary>
        ClipRetrievalError_InvalidMediaUrl = 5,
        ClipRetrievalError_TransferNoMedia,
        ClipRetrievalError_TransferError,
        ClipRetrievalError_TransferBusy,
        ClipRetrievalError_TransferDisconnect,
        ClipRetrievalError_TransferCanceled,
        ClipRetrievalError_TransferFileFull,
        ClipRetrievalError_TransferDriveFull
    }
}
