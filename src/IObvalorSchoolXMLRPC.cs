/*
 * Declares the XML-RPC contract for sending a quiz score by email, mapped to the remote method
 * pw2016.EmailScore.
 */
using System;
using System.Data.SQLite;
using CookComputing.XmlRpc;

public interface IObvalorSchoolXMLRPC
{
	[XmlRpcMethod("pw2016.EmailScore")]
	XmlRpcStruct EmailScore(Array quizInfoDictionary, string studentName, string studentEmail, string recipientEmail, string memoText, string mailStreetAddress, string mailCity, string mailState, string mailZip, string mailCountry);
}
