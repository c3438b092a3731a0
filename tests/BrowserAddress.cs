using System;
using System.Reflection;
using System.Runtime.Remoting.Messaging;
using System.Runtime.Remoting.Proxies;
using System.Windows.Forms;

namespace obvalor
{
	/// <summary>
	/// Stands in for the browser engine behind a WebBrowser. Mono's WebBrowser has no engine here
	/// and keeps no address, so this takes the place of its host and keeps the address of the
	/// last navigation.
	/// </summary>
	public class BrowserAddress : RealProxy
	{
		public string Address;
		private BrowserAddress owner;

		private BrowserAddress(Type type, BrowserAddress owner) : base(type)
		{
			this.owner = owner == null ? this : owner;
		}

		public static BrowserAddress Watch(WebBrowser browser)
		{
			FieldInfo host = typeof(WebBrowserBase).GetField("webHost", BindingFlags.NonPublic | BindingFlags.Instance);
			BrowserAddress recorder = new BrowserAddress(host.FieldType, null);
			host.SetValue(browser, recorder.GetTransparentProxy());
			return recorder;
		}

		public override IMessage Invoke(IMessage message)
		{
			IMethodCallMessage call = (IMethodCallMessage)message;
			Type type = ((MethodInfo)call.MethodBase).ReturnType;
			object result = (type.IsValueType && type != typeof(void)) ? Activator.CreateInstance(type) : null;
			if (call.MethodName == "get_Navigation")
			{
				result = new BrowserAddress(type, owner).GetTransparentProxy();
			}
			if (call.MethodName == "Go" && call.ArgCount == 1 && call.Args[0] is string)
			{
				owner.Address = (string)call.Args[0];
			}
			return new ReturnMessage(result, null, 0, call.LogicalCallContext, call);
		}
	}
}
