/*
 * Declares an XML-RPC proxy contract: each method calls the remote procedure named in its
 * attribute and returns the reply struct.
 */
using System;

using CookComputing.XmlRpc;

namespace obvalor
{
    public interface IUpdateInfoRetrieverXMLRPC
    {
        [XmlRpcMethod("pw2015.CheckForUpdates")]
        XmlRpcStruct CheckForUpdates(String version, String platform, Array activationCodes);
        /// <summary>
        /// Uses a different remote method prefix than CheckForUpdates.
        /// </summary>
        [XmlRpcMethod("pw2016.CheckObvalorActCodes")]
        XmlRpcStruct CheckObvalorActCodes(Array actcodes);
    }
}
