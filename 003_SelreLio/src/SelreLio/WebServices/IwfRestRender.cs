/*
 * Declares a WCF service contract exposing one parameterless, void operation.
 */
namespace SelreLio.WebServices
{
	using System.ServiceModel;
	using System.ServiceModel.Web;

	[ServiceContract]
	public interface IwfRestRender
	{

		[OperationContract]
		void DoWork();
	}

}
