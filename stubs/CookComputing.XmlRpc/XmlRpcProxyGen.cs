// Stand-in for XML-RPC.NET (CookComputing.XmlRpc), which no registry here serves: the proxy maker
// and the small types that src/ names. XmlRpcProxyGen.Create emits, with System.Reflection.Emit,
// a class deriving from XmlRpcClientProtocol that implements the given public interface; each of
// its methods forwards to Invoke with the name from its XmlRpcMethod attribute.
using System;
using System.Collections;
using System.Reflection;
using System.Reflection.Emit;

namespace CookComputing.XmlRpc
{
	/// <summary>
	/// Names the remote method an interface method calls.
	/// </summary>
	[AttributeUsage(AttributeTargets.Method)]
	public class XmlRpcMethodAttribute : Attribute
	{
		private string method;

		public XmlRpcMethodAttribute(string method)
		{
			this.method = method;
		}

		public string Method
		{
			get { return method; }
		}
	}

	/// <summary>
	/// An XML-RPC struct: a Hashtable keyed by member name.
	/// </summary>
	public class XmlRpcStruct : Hashtable
	{
	}

	/// <summary>
	/// Thrown when the server answers with a fault.
	/// </summary>
	public class XmlRpcFaultException : Exception
	{
		private int faultCode;
		private string faultString;

		public XmlRpcFaultException(int faultCode, string faultString) : base(faultString)
		{
			this.faultCode = faultCode;
			this.faultString = faultString;
		}

		public int FaultCode
		{
			get { return faultCode; }
		}

		public string FaultString
		{
			get { return faultString; }
		}
	}

	public class XmlRpcProxyGen
	{
		private static Hashtable proxyTypes = new Hashtable();
		private static ModuleBuilder module;

		/// <summary>
		/// Returns a new proxy object that implements the interface and is an XmlRpcClientProtocol.
		/// </summary>
		public static object Create(Type interfaceType)
		{
			Type proxyType;
			lock (proxyTypes)
			{
				proxyType = (Type)proxyTypes[interfaceType];
				if (proxyType == null)
				{
					proxyType = MakeProxyType(interfaceType);
					proxyTypes[interfaceType] = proxyType;
				}
			}
			return Activator.CreateInstance(proxyType);
		}

		private static Type MakeProxyType(Type interfaceType)
		{
			if (module == null)
			{
				AssemblyBuilder assembly = AppDomain.CurrentDomain.DefineDynamicAssembly(new AssemblyName("XmlRpcProxies"), AssemblyBuilderAccess.Run);
				module = assembly.DefineDynamicModule("XmlRpcProxies");
			}

			TypeBuilder type = module.DefineType("XmlRpcProxy_" + interfaceType.FullName.Replace('.', '_') + "_" + proxyTypes.Count,
				TypeAttributes.Public | TypeAttributes.Class | TypeAttributes.Sealed,
				typeof(XmlRpcClientProtocol), new Type[] { interfaceType });
			type.DefineDefaultConstructor(MethodAttributes.Public);

			MethodInfo invoke = typeof(XmlRpcClientProtocol).GetMethod("Invoke", BindingFlags.Instance | BindingFlags.NonPublic);
			MethodInfo typeFromHandle = typeof(Type).GetMethod("GetTypeFromHandle");

			foreach (MethodInfo method in interfaceType.GetMethods())
			{
				XmlRpcMethodAttribute attribute = (XmlRpcMethodAttribute)Attribute.GetCustomAttribute(method, typeof(XmlRpcMethodAttribute));
				string remoteName = (attribute != null && attribute.Method != null) ? attribute.Method : method.Name;

				ParameterInfo[] parameters = method.GetParameters();
				Type[] parameterTypes = new Type[parameters.Length];
				for (int i = 0; i < parameters.Length; i++)
				{
					parameterTypes[i] = parameters[i].ParameterType;
				}

				MethodBuilder builder = type.DefineMethod(method.Name,
					MethodAttributes.Public | MethodAttributes.Virtual | MethodAttributes.Final | MethodAttributes.HideBySig | MethodAttributes.NewSlot,
					method.ReturnType, parameterTypes);
				ILGenerator il = builder.GetILGenerator();

				// this.Invoke(remoteName, new object[] { args... }, typeof(ReturnType))
				il.Emit(OpCodes.Ldarg_0);
				il.Emit(OpCodes.Ldstr, remoteName);
				il.Emit(OpCodes.Ldc_I4, parameters.Length);
				il.Emit(OpCodes.Newarr, typeof(object));
				for (int i = 0; i < parameters.Length; i++)
				{
					il.Emit(OpCodes.Dup);
					il.Emit(OpCodes.Ldc_I4, i);
					il.Emit(OpCodes.Ldarg, i + 1);
					if (parameterTypes[i].IsValueType)
					{
						il.Emit(OpCodes.Box, parameterTypes[i]);
					}
					il.Emit(OpCodes.Stelem_Ref);
				}
				il.Emit(OpCodes.Ldtoken, method.ReturnType);
				il.Emit(OpCodes.Call, typeFromHandle);
				il.Emit(OpCodes.Call, invoke);

				if (method.ReturnType == typeof(void))
				{
					il.Emit(OpCodes.Pop);
				}
				else if (method.ReturnType.IsValueType)
				{
					il.Emit(OpCodes.Unbox_Any, method.ReturnType);
				}
				else
				{
					il.Emit(OpCodes.Castclass, method.ReturnType);
				}
				il.Emit(OpCodes.Ret);

				type.DefineMethodOverride(builder, method);
			}

			return type.CreateType();
		}
	}
}
