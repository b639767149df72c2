/*
 * Builds an upload request with action 1. Its payload is a catalog holding only a header and
 * version "1.1", serialized through Converter.ToByteArray.
 */
using Priletra.openQcat.KursnetServiceReference;
using Priletra.openQcat.Models.V1_1;

namespace Priletra.openQcat.Controllers {
    public class Test {
        public Test() {
            upload Upload = new upload {
                userLogin = "<user>",
                userPassword = "<password>",
                action = 1,
                openqData = Converter.ToByteArray(GenerateTestdata()),
            };
        }

        OPENQCAT GenerateTestdata() {
            return new OPENQCAT() {
                HEADER = Generators.Header(),
                version = "1.1"
            };
        }
    }
}
