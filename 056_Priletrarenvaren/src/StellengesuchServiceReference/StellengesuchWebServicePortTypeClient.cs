using System;
using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Diagnostics;
using System.ServiceModel;
using System.ServiceModel.Channels;
using System.Threading.Tasks;

namespace Priletra.renvaren.StellengesuchServiceReference
{
	[GeneratedCode("System.ServiceModel", "4.0.0.0")]
	[DebuggerStepThrough]
	public class StellengesuchWebServicePortTypeClient : ClientBase<StellengesuchWebServicePortType>, StellengesuchWebServicePortType
	{
		public StellengesuchWebServicePortTypeClient()
		{
		}

		public StellengesuchWebServicePortTypeClient(Binding binding, EndpointAddress remoteAddress)
			: base(binding, remoteAddress)
		{
		}

		[EditorBrowsable(EditorBrowsableState.Advanced)]
		findFremdsystemIdsForUpdatedEntitiesResponse StellengesuchWebServicePortType.findFremdsystemIdsForUpdatedEntities(findFremdsystemIdsForUpdatedEntities request)
		{
			return Channel.findFremdsystemIdsForUpdatedEntities(request);
		}

		public string[] findFremdsystemIdsForUpdatedEntities(string username, string password, DateTime von, DateTime bis)
		{
			findFremdsystemIdsForUpdatedEntities d = new findFremdsystemIdsForUpdatedEntities();
			d.username = username;
			d.password = password;
			d.von = von;
			d.bis = bis;
			findFremdsystemIdsForUpdatedEntitiesResponse e = ((StellengesuchWebServicePortType)this).findFremdsystemIdsForUpdatedEntities(d);
			return e.@return;
		}

		[EditorBrowsable(EditorBrowsableState.Advanced)]
		Task<findFremdsystemIdsForUpdatedEntitiesResponse> StellengesuchWebServicePortType.findFremdsystemIdsForUpdatedEntitiesAsync(findFremdsystemIdsForUpdatedEntities request)
		{
			return Channel.findFremdsystemIdsForUpdatedEntitiesAsync(request);
		}

		public Task<findFremdsystemIdsForUpdatedEntitiesResponse> findFremdsystemIdsForUpdatedEntitiesAsync(string username, string password, DateTime von, DateTime bis)
		{
			findFremdsystemIdsForUpdatedEntities d = new findFremdsystemIdsForUpdatedEntities();
			d.username = username;
			d.password = password;
			d.von = von;
			d.bis = bis;
			return ((StellengesuchWebServicePortType)this).findFremdsystemIdsForUpdatedEntitiesAsync(d);
		}

		[EditorBrowsable(EditorBrowsableState.Advanced)]
		createOrUpdateResponse StellengesuchWebServicePortType.createOrUpdate(createOrUpdate request)
		{
			return Channel.createOrUpdate(request);
		}

		public bool createOrUpdate(string username, string password, stellengesuchDTO stellengesuchDTO)
		{
			createOrUpdate d = new createOrUpdate();
			d.username = username;
			d.password = password;
			d.stellengesuchDTO = stellengesuchDTO;
			createOrUpdateResponse e = ((StellengesuchWebServicePortType)this).createOrUpdate(d);
			return e.@return;
		}

		[EditorBrowsable(EditorBrowsableState.Advanced)]
		Task<createOrUpdateResponse> StellengesuchWebServicePortType.createOrUpdateAsync(createOrUpdate request)
		{
			return Channel.createOrUpdateAsync(request);
		}

		public Task<createOrUpdateResponse> createOrUpdateAsync(string username, string password, stellengesuchDTO stellengesuchDTO)
		{
			createOrUpdate d = new createOrUpdate();
			d.username = username;
			d.password = password;
			d.stellengesuchDTO = stellengesuchDTO;
			return ((StellengesuchWebServicePortType)this).createOrUpdateAsync(d);
		}

		[EditorBrowsable(EditorBrowsableState.Advanced)]
		deleteResponse StellengesuchWebServicePortType.delete(delete request)
		{
			return Channel.delete(request);
		}

		public void delete(string username, string password, string bewerberFremdsystemId)
		{
			delete d = new delete();
			d.username = username;
			d.password = password;
			d.bewerberFremdsystemId = bewerberFremdsystemId;
			deleteResponse e = ((StellengesuchWebServicePortType)this).delete(d);
		}

		[EditorBrowsable(EditorBrowsableState.Advanced)]
		Task<deleteResponse> StellengesuchWebServicePortType.deleteAsync(delete request)
		{
			return Channel.deleteAsync(request);
		}

		public Task<deleteResponse> deleteAsync(string username, string password, string bewerberFremdsystemId)
		{
			delete d = new delete();
			d.username = username;
			d.password = password;
			d.bewerberFremdsystemId = bewerberFremdsystemId;
			return ((StellengesuchWebServicePortType)this).deleteAsync(d);
		}

		[EditorBrowsable(EditorBrowsableState.Advanced)]
		constraintsResponse StellengesuchWebServicePortType.constraints(constraints request)
		{
			return Channel.constraints(request);
		}

		public constraintDTO[] constraints(string username, string password)
		{
			constraints d = new constraints();
			d.username = username;
			d.password = password;
			constraintsResponse e = ((StellengesuchWebServicePortType)this).constraints(d);
			return e.@return;
		}

		[EditorBrowsable(EditorBrowsableState.Advanced)]
		Task<constraintsResponse> StellengesuchWebServicePortType.constraintsAsync(constraints request)
		{
			return Channel.constraintsAsync(request);
		}

		public Task<constraintsResponse> constraintsAsync(string username, string password)
		{
			constraints d = new constraints();
			d.username = username;
			d.password = password;
			return ((StellengesuchWebServicePortType)this).constraintsAsync(d);
		}

		[EditorBrowsable(EditorBrowsableState.Advanced)]
		readResponse StellengesuchWebServicePortType.read(read request)
		{
			return Channel.read(request);
		}

		public stellengesuchDTO read(string username, string password, string bewerberFremdsystemId)
		{
			read d = new read();
			d.username = username;
			d.password = password;
			d.bewerberFremdsystemId = bewerberFremdsystemId;
			readResponse e = ((StellengesuchWebServicePortType)this).read(d);
			return e.@return;
		}

		[EditorBrowsable(EditorBrowsableState.Advanced)]
		Task<readResponse> StellengesuchWebServicePortType.readAsync(read request)
		{
			return Channel.readAsync(request);
		}

		public Task<readResponse> readAsync(string username, string password, string bewerberFremdsystemId)
		{
			read d = new read();
			d.username = username;
			d.password = password;
			d.bewerberFremdsystemId = bewerberFremdsystemId;
			return ((StellengesuchWebServicePortType)this).readAsync(d);
		}

		[EditorBrowsable(EditorBrowsableState.Advanced)]
		listResponse StellengesuchWebServicePortType.list(list request)
		{
			return Channel.list(request);
		}

		public stellengesuchDTO[] list(string username, string password)
		{
			list d = new list();
			d.username = username;
			d.password = password;
			listResponse e = ((StellengesuchWebServicePortType)this).list(d);
			return e.@return;
		}

		[EditorBrowsable(EditorBrowsableState.Advanced)]
		Task<listResponse> StellengesuchWebServicePortType.listAsync(list request)
		{
			return Channel.listAsync(request);
		}

		public Task<listResponse> listAsync(string username, string password)
		{
			list d = new list();
			d.username = username;
			d.password = password;
			return ((StellengesuchWebServicePortType)this).listAsync(d);
		}
	}
}
