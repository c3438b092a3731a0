/*
 * Calls two remote XML-RPC procedures at the URL supplied by PathManager and flattens each reply
 * into a string-to-string dictionary. Each method builds its own client proxy, sends the
 * activation codes as an array, and copies every reply key with its value converted to text. Any
 * failure, including a null activation list, goes to XMLRPCUtilities.HandleException, and the
 * method then returns the entries copied so far, usually none.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using System.Net.Sockets;
using CookComputing.XmlRpc;

namespace obvalor
{
    class UpdateInfoRetriever
    {
        public Dictionary<string, string> UpdateInfoForVersion(string version, ArrayList activationCodes)
        {
            Dictionary<string, string> responseDictionary = new Dictionary<string, string>();
            string platform = "win";

            // XmlRpcProxyGen builds a class that implements the interface; the cast to
            // XmlRpcClientProtocol is needed to reach Url, which must be set before the call.
            IUpdateInfoRetrieverXMLRPC iUpdateInfoRetrieverXMLRPC = (IUpdateInfoRetrieverXMLRPC)XmlRpcProxyGen.Create(typeof(IUpdateInfoRetrieverXMLRPC));
            ((XmlRpcClientProtocol)iUpdateInfoRetrieverXMLRPC).Url = PathManager.SharedInstance().UrlForRemoteProcedureCalls;

            try
            {
                XmlRpcStruct xmlRPCResponse = iUpdateInfoRetrieverXMLRPC.CheckForUpdates(version, platform, activationCodes.ToArray());

                foreach (string key in xmlRPCResponse.Keys)
                {
                    // Convert.ToString turns each reply value, whatever its XML-RPC type, into
                    // text; a null value becomes an empty string.
                    responseDictionary[key] = Convert.ToString(xmlRPCResponse[key]);
                }
            }
            catch (Exception ex)
            {
                XMLRPCUtilities.HandleException(ex);
            }

            return responseDictionary;
        }

        public Dictionary<string, string> CheckObvalorActCodes(ArrayList activationCodes)
        {
            Dictionary<string, string> productCodeNameDictionary = new Dictionary<string, string>();

            IUpdateInfoRetrieverXMLRPC iUpdateInfoRetrieverXMLRPC = (IUpdateInfoRetrieverXMLRPC)XmlRpcProxyGen.Create(typeof(IUpdateInfoRetrieverXMLRPC));
            ((XmlRpcClientProtocol)iUpdateInfoRetrieverXMLRPC).Url = PathManager.SharedInstance().UrlForRemoteProcedureCalls;



            try
            {
                XmlRpcStruct xmlRPCResponse = iUpdateInfoRetrieverXMLRPC.CheckObvalorActCodes(activationCodes.ToArray());

                foreach (string key in xmlRPCResponse.Keys)
                {
                    productCodeNameDictionary[key] = Convert.ToString(xmlRPCResponse[key]);
                }
            }
            catch (Exception ex)
            {
                XMLRPCUtilities.HandleException(ex);
            }

            return productCodeNameDictionary;
        }
    }
}

/// <summary>
/// A second remote contract on the same library; only the attribute strings tie each method to its
/// server-side name.
/// </summary>
public interface IObvalorXMLRPC
{
    [XmlRpcMethodAttribute("test.sumAndDifference")]
    XmlRpcStruct SumAndDifference(int num1, int num2);

    [XmlRpcMethod("pw2016.RegisterObvalor")]
    XmlRpcStruct RegisterObvalor(XmlRpcStruct registrationInfo);

}
