using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Diagnostics;
using System.ServiceModel;
using System.ServiceModel.Channels;
using System.Threading.Tasks;

namespace Priletra.openQcat.KursnetServiceReference {
    [GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [DebuggerStepThroughAttribute()]
    public partial class UploadOpenqPortTypeClient : ClientBase<UploadOpenqPortType>, UploadOpenqPortType {
        public UploadOpenqPortTypeClient() {
        }

        public UploadOpenqPortTypeClient(Binding binding, EndpointAddress remoteAddress) : base(binding, remoteAddress) {
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        downloadResponse1 UploadOpenqPortType.download(downloadRequest request) {
            return base.Channel.download(request);
        }

        public downloadResponse download(download download1) {
            downloadRequest inValue = new downloadRequest();
            inValue.download = download1;
            downloadResponse1 retVal = ((UploadOpenqPortType)(this)).download(inValue);
            return retVal.downloadResponse;
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        Task<downloadResponse1> UploadOpenqPortType.downloadAsync(downloadRequest request) {
            return base.Channel.downloadAsync(request);
        }

        public Task<downloadResponse1> downloadAsync(download download) {
            downloadRequest inValue = new downloadRequest();
            inValue.download = download;
            return ((UploadOpenqPortType)(this)).downloadAsync(inValue);
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        testAccessResponse1 UploadOpenqPortType.testAccess(testAccessRequest request) {
            return base.Channel.testAccess(request);
        }

        public testAccessResponse testAccess() {
            testAccessRequest inValue = new testAccessRequest();
            testAccessResponse1 retVal = ((UploadOpenqPortType)(this)).testAccess(inValue);
            return retVal.testAccessResponse;
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        Task<testAccessResponse1> UploadOpenqPortType.testAccessAsync(testAccessRequest request) {
            return base.Channel.testAccessAsync(request);
        }

        public Task<testAccessResponse1> testAccessAsync() {
            testAccessRequest inValue = new testAccessRequest();
            return ((UploadOpenqPortType)(this)).testAccessAsync(inValue);
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        uploadResponse1 UploadOpenqPortType.upload(uploadRequest request) {
            return base.Channel.upload(request);
        }

        public uploadResponse upload(upload upload1) {
            uploadRequest inValue = new uploadRequest();
            inValue.upload = upload1;
            uploadResponse1 retVal = ((UploadOpenqPortType)(this)).upload(inValue);
            return retVal.uploadResponse;
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        Task<uploadResponse1> UploadOpenqPortType.uploadAsync(uploadRequest request) {
            return base.Channel.uploadAsync(request);
        }

        public Task<uploadResponse1> uploadAsync(upload upload) {
            uploadRequest inValue = new uploadRequest();
            inValue.upload = upload;
            return ((UploadOpenqPortType)(this)).uploadAsync(inValue);
        }
    }
}
