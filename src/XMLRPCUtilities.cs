/*
 * Shows one error dialog for a failure in a remote call, with the text chosen by the exception's
 * type.
 */
using System;
using System.Net;
using System.Net.Sockets;
using System.Windows.Forms;
using System.Security.Cryptography;
using CookComputing.XmlRpc;

namespace obvalor
{
    public class XMLRPCUtilities
    {
        public XMLRPCUtilities()
        {
        }

        public static void HandleException(Exception ex)
        {
            string messageBoxCaptionStringForExceptionAlert = "Error";

            try
            {
                // Rethrowing lets the catch clauses below sort the exception by type. Their order
                // matters: if the general Exception clause came first, it would catch everything.
                throw ex;
            }
            catch (XmlRpcFaultException xmlRPCException)
            {
                MessageBox.Show(xmlRPCException.FaultString, messageBoxCaptionStringForExceptionAlert, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            catch (WebException webException)
            {
                MessageBox.Show("WebException: " + webException.Message, messageBoxCaptionStringForExceptionAlert, MessageBoxButtons.OK, MessageBoxIcon.Error);

                // A WebException may carry the server's response; closing it releases the
                // underlying connection.
                if (webException.Response != null)
                    webException.Response.Close();
            }
            catch (Exception otherException)
            {
                MessageBox.Show(otherException.Message, messageBoxCaptionStringForExceptionAlert, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }
    }
}
