// Tipos de mensagem do cliente WCF gerado do serviço Recepcao (RecepcaoSoap.cs).
namespace BriraVan.EnvioFisco
{
	using System;

	[System.Diagnostics.DebuggerStepThroughAttribute()]
	[System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
	[System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
	[System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
	public partial class ConsultarRequest
	{
		
		[System.ServiceModel.MessageBodyMemberAttribute(Name="Consultar", Namespace="http://tempuri.org/", Order=0)]
		public ConsultarRequestBody Body;
		
		public ConsultarRequest()
		{
		}
		
		public ConsultarRequest(ConsultarRequestBody Body)
		{
			this.Body = Body;
		}
	}
	
	[System.Diagnostics.DebuggerStepThroughAttribute()]
	[System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
	[System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
	[System.Runtime.Serialization.DataContractAttribute(Namespace="http://tempuri.org/")]
	public partial class ConsultarRequestBody
	{
		
		[System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=0)]
		public string pRecibo;
		
		public ConsultarRequestBody()
		{
		}
		
		public ConsultarRequestBody(string pRecibo)
		{
			this.pRecibo = pRecibo;
		}
	}
	
	[System.Diagnostics.DebuggerStepThroughAttribute()]
	[System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
	[System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
	[System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
	public partial class ConsultarResponse
	{
		
		[System.ServiceModel.MessageBodyMemberAttribute(Name="ConsultarResponse", Namespace="http://tempuri.org/", Order=0)]
		public ConsultarResponseBody Body;
		
		public ConsultarResponse()
		{
		}
		
		public ConsultarResponse(ConsultarResponseBody Body)
		{
			this.Body = Body;
		}
	}
	
	[System.Diagnostics.DebuggerStepThroughAttribute()]
	[System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
	[System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
	[System.Runtime.Serialization.DataContractAttribute(Namespace="http://tempuri.org/")]
	public partial class ConsultarResponseBody
	{
		
		[System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=0)]
		public string ConsultarResult;
		
		public ConsultarResponseBody()
		{
		}
		
		public ConsultarResponseBody(string ConsultarResult)
		{
			this.ConsultarResult = ConsultarResult;
		}
	}
	
	[System.Diagnostics.DebuggerStepThroughAttribute()]
	[System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
	[System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
	[System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
	public partial class EnviarRequest
	{
		
		[System.ServiceModel.MessageBodyMemberAttribute(Name="Enviar", Namespace="http://tempuri.org/", Order=0)]
		public EnviarRequestBody Body;
		
		public EnviarRequest()
		{
		}
		
		public EnviarRequest(EnviarRequestBody Body)
		{
			this.Body = Body;
		}
	}
	
	[System.Diagnostics.DebuggerStepThroughAttribute()]
	[System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
	[System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
	[System.Runtime.Serialization.DataContractAttribute(Namespace="http://tempuri.org/")]
	public partial class EnviarRequestBody
	{
		
		[System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=0)]
		public byte[] pXmlZipado;
		
		public EnviarRequestBody()
		{
		}
		
		public EnviarRequestBody(byte[] pXmlZipado)
		{
			this.pXmlZipado = pXmlZipado;
		}
	}
	
	[System.Diagnostics.DebuggerStepThroughAttribute()]
	[System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
	[System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
	[System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
	public partial class EnviarResponse
	{
		
		[System.ServiceModel.MessageBodyMemberAttribute(Name="EnviarResponse", Namespace="http://tempuri.org/", Order=0)]
		public EnviarResponseBody Body;
		
		public EnviarResponse()
		{
		}
		
		public EnviarResponse(EnviarResponseBody Body)
		{
			this.Body = Body;
		}
	}
	
	[System.Diagnostics.DebuggerStepThroughAttribute()]
	[System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
	[System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
	[System.Runtime.Serialization.DataContractAttribute(Namespace="http://tempuri.org/")]
	public partial class EnviarResponseBody
	{
		
		[System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=0)]
		public string EnviarResult;
		
		public EnviarResponseBody()
		{
		}
		
		public EnviarResponseBody(string EnviarResult)
		{
			this.EnviarResult = EnviarResult;
		}
	}
	
	[System.Diagnostics.DebuggerStepThroughAttribute()]
	[System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
	[System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
	[System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
	public partial class ValidarRequest
	{
		
		[System.ServiceModel.MessageBodyMemberAttribute(Name="Validar", Namespace="http://tempuri.org/", Order=0)]
		public ValidarRequestBody Body;
		
		public ValidarRequest()
		{
		}
		
		public ValidarRequest(ValidarRequestBody Body)
		{
			this.Body = Body;
		}
	}
	
	[System.Diagnostics.DebuggerStepThroughAttribute()]
	[System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
	[System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
	[System.Runtime.Serialization.DataContractAttribute(Namespace="http://tempuri.org/")]
	public partial class ValidarRequestBody
	{
		
		[System.Runtime.Serialization.DataMemberAttribute(Order=0)]
		public bool pValidarPafEcfEEcf;
		
		[System.Runtime.Serialization.DataMemberAttribute(Order=1)]
		public bool pValidarAssinaturaDigital;
		
		[System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=2)]
		public string pXml;
		
		public ValidarRequestBody()
		{
		}
		
		public ValidarRequestBody(bool pValidarPafEcfEEcf, bool pValidarAssinaturaDigital, string pXml)
		{
			this.pValidarPafEcfEEcf = pValidarPafEcfEEcf;
			this.pValidarAssinaturaDigital = pValidarAssinaturaDigital;
			this.pXml = pXml;
		}
	}
	
	[System.Diagnostics.DebuggerStepThroughAttribute()]
	[System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
	[System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
	[System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
	public partial class ValidarResponse
	{
		
		[System.ServiceModel.MessageBodyMemberAttribute(Name="ValidarResponse", Namespace="http://tempuri.org/", Order=0)]
		public ValidarResponseBody Body;
		
		public ValidarResponse()
		{
		}
		
		public ValidarResponse(ValidarResponseBody Body)
		{
			this.Body = Body;
		}
	}
	
	[System.Diagnostics.DebuggerStepThroughAttribute()]
	[System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
	[System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
	[System.Runtime.Serialization.DataContractAttribute(Namespace="http://tempuri.org/")]
	public partial class ValidarResponseBody
	{
		
		[System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=0)]
		public string ValidarResult;
		
		public ValidarResponseBody()
		{
		}
		
		public ValidarResponseBody(string ValidarResult)
		{
			this.ValidarResult = ValidarResult;
		}
	}
	
	[System.Diagnostics.DebuggerStepThroughAttribute()]
	[System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
	[System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
	[System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
	public partial class ConsultarSituacaoPafEcfRequest
	{
		
		[System.ServiceModel.MessageBodyMemberAttribute(Name="ConsultarSituacaoPafEcf", Namespace="http://tempuri.org/", Order=0)]
		public ConsultarSituacaoPafEcfRequestBody Body;
		
		public ConsultarSituacaoPafEcfRequest()
		{
		}
		
		public ConsultarSituacaoPafEcfRequest(ConsultarSituacaoPafEcfRequestBody Body)
		{
			this.Body = Body;
		}
	}
	
	[System.Diagnostics.DebuggerStepThroughAttribute()]
	[System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
	[System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
	[System.Runtime.Serialization.DataContractAttribute(Namespace="http://tempuri.org/")]
	public partial class ConsultarSituacaoPafEcfRequestBody
	{
		
		[System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=0)]
		public string pXml;
		
		public ConsultarSituacaoPafEcfRequestBody()
		{
		}
		
		public ConsultarSituacaoPafEcfRequestBody(string pXml)
		{
			this.pXml = pXml;
		}
	}
	
	[System.Diagnostics.DebuggerStepThroughAttribute()]
	[System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
	[System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
	[System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
	public partial class ConsultarSituacaoPafEcfResponse
	{
		
		[System.ServiceModel.MessageBodyMemberAttribute(Name="ConsultarSituacaoPafEcfResponse", Namespace="http://tempuri.org/", Order=0)]
		public ConsultarSituacaoPafEcfResponseBody Body;
		
		public ConsultarSituacaoPafEcfResponse()
		{
		}
		
		public ConsultarSituacaoPafEcfResponse(ConsultarSituacaoPafEcfResponseBody Body)
		{
			this.Body = Body;
		}
	}
	
	[System.Diagnostics.DebuggerStepThroughAttribute()]
	[System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
	[System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
	[System.Runtime.Serialization.DataContractAttribute(Namespace="http://tempuri.org/")]
	public partial class ConsultarSituacaoPafEcfResponseBody
	{
		
		[System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=0)]
		public string ConsultarSituacaoPafEcfResult;
		
		public ConsultarSituacaoPafEcfResponseBody()
		{
		}
		
		public ConsultarSituacaoPafEcfResponseBody(string ConsultarSituacaoPafEcfResult)
		{
			this.ConsultarSituacaoPafEcfResult = ConsultarSituacaoPafEcfResult;
		}
	}
}
