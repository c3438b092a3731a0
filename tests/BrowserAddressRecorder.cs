using System;
using System.Reflection;
using System.Runtime.Remoting.Messaging;
using System.Runtime.Remoting.Proxies;
using System.Windows.Forms;

namespace obvalor
{
	/// <summary>
	/// Mono's WebBrowser has no HTML engine here: it hands each address to its null engine's
	/// navigation, which forgets it, so neither Url nor any field keeps it. This stands between a
	/// WebBrowser and that engine, passes every call on, and keeps the last address navigated to.
	/// </summary>
	public class BrowserAddressRecorder : RealProxy
	{
		public string Address;
		private BrowserAddressRecorder owner;
		private object engine;

		private BrowserAddressRecorder(BrowserAddressRecorder owner, object engine, Type type) : base(type)
		{
			this.owner = owner == null ? this : owner;
			this.engine = engine;
		}

		public static BrowserAddressRecorder Attach(WebBrowser browser)
		{
			FieldInfo host = typeof(WebBrowserBase).GetField("webHost", BindingFlags.NonPublic | BindingFlags.Instance);
			BrowserAddressRecorder recorder = new BrowserAddressRecorder(null, host.GetValue(browser), host.FieldType);
			host.SetValue(browser, recorder.GetTransparentProxy());
			return recorder;
		}

		public override IMessage Invoke(IMessage message)
		{
			IMethodCallMessage call = (IMethodCallMessage)message;
			object[] args = call.Args;
			if (call.MethodName == "Go")
			{
				owner.Address = (string)args[0];
			}
			object result = call.MethodBase.Invoke(engine, args);
			if (call.MethodName == "get_Navigation" && result != null)
			{
				result = new BrowserAddressRecorder(owner, result, ((MethodInfo)call.MethodBase).ReturnType).GetTransparentProxy();
			}
			return new ReturnMessage(result, args, args.Length, call.LogicalCallContext, call);
		}
	}
}
