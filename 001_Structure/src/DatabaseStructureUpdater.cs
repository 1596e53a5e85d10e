/*
 * Brings an OLE DB product database file up to the schema and reference data of a template
 * database embedded as a resource, then runs a chain of data fixers over the same file.
 * UpdateDatabase opens the product file and writes the template to a temporary file. It then runs
 * the steps in a fixed order: structure comparison, creation of missing LS_ tables, enum import,
 * merge of LS_ groups and attributes from the template, index creation, version stamping and LS_
 * attribute cleanup. Afterwards it deletes the temporary file, may regroup equipments for one
 * range of stored enum versions, closes its connection and hands only the file path to the fixers.
 * While the fixers run, a waiting window can be shown on a worker thread, and its form and thread
 * are kept in fields so they can be hidden afterwards. Failures are gathered in one shared error
 * list that callers read through GetErrors and that several fixers also receive, while most steps
 * also fold into a single boolean result.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Structure.FixTools;
using System.Diagnostics;
using System.IO;
using Dial.Data.OleDatabases;
using System.Data.OleDb;
using System.Collections;
using StructureEnums;
using System.Globalization;
using System.Threading;
using Dial.Graphics;

namespace Structure
{
    /// <summary>
    /// Holds the error list and the waiting-window state for one updater instance; the list is not
    /// cleared by the code here, so an instance keeps collecting errors across calls to
    /// UpdateDatabase.
    /// </summary>
    public class DatabaseStructureUpdater
    {
        /// <summary>
        /// One recorded failure: an exception, a message for the user, or both.
        /// </summary>
        public class ErrorItem
        {
            public Exception Exception { get; private set; }
            public string UserMessage { get; private set; }

            public ErrorItem(Exception exception, string message)
            {
                // Only the case where both are missing is rejected: (null, "Open failed") and (ex,
                // "") are accepted, while (null, "  ") throws because a whitespace message counts
                // as missing.
                if (string.IsNullOrWhiteSpace(message) && exception == null)
                    throw new ArgumentException("At least one argument must be set.");

                Exception = exception;
                UserMessage = message;
            }
        }

        /// <summary>
        /// Shared list of failures for the whole run; besides the methods here, it is passed to the
        /// constructors of several fixers and to AbsoluteLdcFixForm, so those objects hold this
        /// same list instance.
        /// </summary>
        private readonly List<ErrorItem> _errors = new List<ErrorItem>();
        /// <summary>
        /// Waiting form, created on the worker thread by ShowDatabaseUpdatePendingInfo and hidden
        /// by HideDatabaseUpdateWindow; it stays null when the window is not shown.
        /// </summary>
        private DatabaseUpdatePendingInformation _databaseUpdatePendingInfo;
        /// <summary>
        /// Worker thread started by ShowDatabaseUpdateWindow; HideDatabaseUpdateWindow aborts it
        /// when it is set.
        /// </summary>
        private Thread _databaseUpdatePendingInfoWorker;

        /// <summary>
        /// Returns a new list holding the same ErrorItem references, so callers can add or remove
        /// entries without changing the internal list, and errors recorded later do not show up in
        /// a copy already taken.
        /// </summary>
        public List<ErrorItem> GetErrors()
        {
            return new List<ErrorItem>(_errors);
        }

        /// <summary>
        /// Only the file path of the given DBA is used; the transaction flag is not read, and
        /// UpdateDatabase opens its own connection on that path instead of reusing the connection
        /// of dba.
        /// </summary>
        public bool UpdateDatabaseIfRequired(DBA dba, bool transaction)
        {
            return UpdateDatabase(dba.PathToDatabaseFile);
        }

        /// <summary>
        /// Returns false at once only when the product file cannot be opened. Otherwise the result
        /// is true only if every step folded into updated and the optional equipment fix succeeded.
        /// Errors go to _errors in either case, and the fixers at the end run whatever the result
        /// is.
        /// </summary>
        public bool UpdateDatabase(string pathToDatabaseToUpdate)
        {
            DBA productDatabaseAccess = new DBA(pathToDatabaseToUpdate);
            try
            {
                productDatabaseAccess.OpenDBConnection();
            }
            catch (Exception ex)
            {
                // When the open fails, no other step runs, the template is not written and the
                // fixers are not started.
                _errors.Add(new ErrorItem(ex, "UpdateDatabase() failed to open productive database."));
                return false;
            }

            var oldEnumVersion = productDatabaseAccess.GetDatabaseStatus("EnumVersion", false) ?? "3.0.0.0";
            var updated = true;

            // GetTempFileName creates an empty file with a unique name; the next call overwrites
            // it with the template bytes, and this path is passed to both steps that open the
            // template before it is deleted.
            var pathToTemplateDatabase = Path.GetTempFileName();
            DeserializeTemplateDatabaseToFile(pathToTemplateDatabase);

            // CreateLumSearchTables runs before the LS_ merge, the index and the cleanup, which
            // all query those tables, and the cleanup works on the rows left after the template
            // merge. The &= operator on bool does not short-circuit, so each step runs even after
            // an earlier one has failed.
            updated &= UpdateDatabaseStructure(productDatabaseAccess, pathToTemplateDatabase);
            updated &= CreateLumSearchTables(productDatabaseAccess);
            updated &= UpdateEnums(productDatabaseAccess);
            updated &= UpdateLsTables(productDatabaseAccess, pathToTemplateDatabase);
            // The boolean returned here is discarded, so a failed index creation does not change
            // updated.
            SetIndexForLumsearchValues(productDatabaseAccess);
            updated &= SetRequiredDmsVersion(productDatabaseAccess);
            updated &= CleanUpLumSearchAttributes(productDatabaseAccess);
            // The temporary file is deleted once both steps that open the template are done; a
            // failed delete is only recorded in _errors and does not change updated.
            DeleteTemplateDatabase(pathToTemplateDatabase);

            // Both comparisons use the EnumVersion read at the start, so the stamping done by
            // SetRequiredDmsVersion during this run does not affect whether the equipment fix
            // runs.
            if (Helper.IsSecondVersionBigger("3.3.9.9", oldEnumVersion) && Helper.IsSecondVersionBigger(oldEnumVersion, "3.4.0.6"))
            {
                try
                {
                    // FixEquipments opens its own connection on the same path while
                    // productDatabaseAccess is still open; any exception it throws becomes an
                    // error entry and a false result here.
                    FixEquipments(pathToDatabaseToUpdate);
                }
                catch (Exception ex)
                {
                    _errors.Add(new ErrorItem(ex, "Failed to correct All-in-One equipments for deprecated DMS versions."));
                    updated = false;
                }
            }
            // Closed before the fixers run, because they are given only the file path.
            productDatabaseAccess.CloseDBConnection();

            // Runs whether or not the steps above succeeded, and nothing it does changes the
            // returned value.
            FixDataIssuesIfRequired(pathToDatabaseToUpdate);
            return updated;
        }

        #region GeometryId

        /// <summary>
        /// Runs the two move steps before the deletion. Any exception ends the remaining steps and
        /// returns false without adding an entry to _errors, so the caller only sees the false
        /// result.
        /// </summary>
        private bool CleanUpLumSearchAttributes(DBA productDatabaseAccess)
        {
            try
            {
                MovePowerSupplyAttributesToInfoTable(productDatabaseAccess);
                MoveElectricCurrentAttributesToInfoTable(productDatabaseAccess);

                DeleteUnusedLumSearchAttributes(productDatabaseAccess);
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// Removes the LS_ groups, values and attributes tied to the replication IDs listed below.
        /// </summary>
        private void DeleteUnusedLumSearchAttributes(DBA productDatabaseAccess)
        {
            var replicationIdsForDeletion = new List<string>
                                            {
                                                "d14c98297da54669a47e229c1736c585", "35577e55974e42219700ba19b07991bb",
                                                "d966e37fc61c41cb9599b0219aaa95be", "6d3ae8765479407c8824cb88a0c5f6ff",
                                                "197d9c773134447fab435623a472b086", "0df6a8f6677547b2a7636e2c70c4bad9",
                                                "4684bd17f1104826ae8cd7fc4e71517a", "6b3733857f5147529f607e3a981af5b7",
                                                "9112766a56a849858dcbd0b8d7033306", "78873e2a5d0d4794b384dfa8fc51d2fa",
                                                "fea1cb95e352402999edccf1c8a33709", "dbc459664f4143e0b54b6c46f9ba393b",
                                                "5b428098d707454b975a61037213c850", "701ba1ecea7648dfbe3b4cb1d0ef09df",
                                                "2703208cd378449c96dbc3075b655ef5", "5dc979d0407e4a8f97e5309314677e8e",
                                                "8ad360dd624a404894d1040ad8adb2d6", "0a182e3f24a14d5391571b92868a946c",
                                                "cb886a0f54744865a0f168815500b973", "f7cb8097b3424c0d86f2a2cee0eece16",
                                                "c610b7d93e0841ef9cbe053f95c1bfa0", "6a076789451a403a86db8f06f02acd17",
                                                "3ef37dda48aa432a9fefcfb3287c042c", "836a3d95ea2240348b040d4aacce2ece",
                                                "bab471606c634e509bf396f31dd3ee46", "8a1c1b8107a84980887b2ad58a7e090c",
                                                "d2bb368c897340f0b73fb37db2bcf67f", "0c898469c0f94d66a40ca7ad8ce4c238",
                                                "afccce5cc28f4043a92338b1985c4594", "989556f8715e41829628c8bf65cdcbe7",
                                                "b153eef55b144bc88f706a56b5baf549", "d49e0d4b33914fe8a42056d7a8e014e4",
                                                "8667cdd44a884d1585d9dcac9e5ec7b7", "34554d239e2b4ad2b8f9bb7e1fd3e1ae",
                                                "74dbc36d1b374650abea3451cb0646c0", "8d61e85620244787804529a0a401d855",
                                                "b9775b92e0624db4b2e57c554c72b32d", "a0f062bff1e44d28a15b449e7bb9f2a3",
                                                "7d101eefbf0d44bfb56dd1b50355ba65", "54b90d96fd824f82b0190618f6e9cb04",
                                                "2411dbf2f9e24c41a36ef4f8c3518a92", "2c5421139f874db3ba6717f9506941c1",
                                                "509592bb9c8349528558a1a765616317", "9bc1e7c51f4343ba83e719255e6f8109",
                                                "dd099259963a4b73bc0154701b5a6403", "f55f20875a5c4074ac9094812b6cfdc9",
                                                "c58124df365f4b348a081b892549f58c", "4a4b514d90e24c9f9a7f6e979b30ae6f",
                                                "61f62116e4b1463c9f3fc7639cf51a0e", "297687a3cdb9499c857f2fd25a4d0d8d",
                                                "3c4fbbdea72940c786a79c155cb6dd5d", "b3c5386982274ec6b6f691026ef32ad9",
                                                "11f7665d02ce4af79f863dcf84fab508", "b6120dd7af8d48e38d5455c45f7d9703",
                                                "f03d374443f649ea98fce37785f89700", "e6c13fc7cb504c2481b666b344434c88",
                                                "77ab8b30b1b440f5b98bfb96f06b6119", "37fbf3d2eb424c40a795a18b7574305d",
                                                "26517b9b6aec4e93b3e0d6956efd2efa", "7e0975728cea4676b033766f1f796af6",
                                                "111d8159db8f431b80c9a5fb28649788", "d005d103c4314212b38c4c440ea66865",
                                                "4c83411fe8df4e3f8de9b7ee65344ec1", "be4a26a48176459db040a38a7e5bbfa2",
                                                "9d078fafa3534a4ab7246b6a6387fab4", "eca86b9784514bc8a18a259364f3c4eb",
                                                "c6551d8896104dc683eba94c2502d930", "5d419ebd0a4c48c29e8171d9d5ea6654",
                                                "61f4e842abf342879386d7ff3c8fd226", "b5bf73f2f15d4eda8f182b595928f372",
                                                "f53bc0b618254c3083e1e8270cd5aa0e", "0d8fe9f577e94300a5b565789c290099",
                                                "8f3aed839a8047c7b6af0ab06e616a31", "9378d9e7afe4460aa354a59e133fd910",
                                                "63c833c25a754b789ebfa17523024472", "075b7198f9944f7eaaa3cd0c81dac7bc",
                                                "0729d8113d324c2ebe0a10e103901816", "acae01a638424ae88d0c228dc050b3df",
                                                "d53b615c7ef344f6a43175212bd7b84d", "114874a545ae40938f8bdc92bf183e1d",
                                                "b6eb8c19472c4c03bb73c4807ac6574e", "1451a097693346d78ecd07979117fdca",
                                                "2fb50983f4374712ad749489cdf47241", "509b51d1f8954749860bb3d7a929334d",
                                                "b095fcdb53264317ade94d287ad3e0fc", "cc6d9e5dd9fc4fa9a47225e4cddfbf09",
                                                "9f5546094cb14d6abf1bdaa0dae1b817", "b83a78c0fcb740619912c20e1dc3221b",
                                                "00f13b434c464befb7115be976b2e758", "3fb1cceb229d4adaa7fe25d7387af516",
                                                "13e0d4e2003e42af89c4c5bf5ee931ad", "1152f2516a5d42b49f06bb0a92cdeaa7",
                                                "959e6338e32547e097862ccd7481db3b", "2a57f123484e4f89af11e5bbfedbaa5f",
                                                "7a5f39a1a4da428596c3aa4b0f41f00b", "db064664c27043ef91004b900a810b21",
                                                "37f59fbf2c384dd6bef4ea9faf416115", "8e785ef78c554465a55fa323cf5cb188",
                                                "cad7e5aefeb74c4494caa5329b7111c9",
                                                "5492fa866ff64057910d251567ad4919", "f3f35558783d4509a3083e92a85cad21",
                                                "4bb5bc9581434fb791dd6c98fe808649", "08465acfdd424d1792fbb92ebf8c7b05",
                                                "08d487e2a23746d2a7a3ab695b2fc9cb", "840c1a9140de4432b1afa2646bf56b26",
                                                "4ab0576a624a4ce880e6ec345d8e9596", "477a9b08555a41c9ab2a39eb70639c12",
                                                "1234b5a105554abf9546118b05961726", "9c64643e195f47f49f6336e46edab12f",
                                                "8265eda55f73485d81847d433c4f97bd", "e2a503f8961c45c984263a4b1272a0e5",
                                                "72b93e2bc4fc4556b8671844c3aa5abc", "f774b53b668c466a9051001cc6679cd0",
                                                "43c41f31c2cc47f0a7d210ae96e240df", "d81ed73a046d4fb18e941f7bee3eb5bd",
                                                "2e5ddb3ebcfe45cdae00e901e479ff40", "bf29d87e16b04d67b2038e07b022c7fe",
                                                "c194cd7e1c024735b840c83feebd3c0b", "231bcd9898fd46fb8dbbffa7df5ac058",
                                                "778c2f3a9f9b4c458ab2b51764327331", "958e8c81b79545109e4d7013eecc16b3",
                                                "95a35045641a48bb8ed114a3c27c55cd", "222187a9c5344cd7805915091a44040c",
                                                "77a1bfcaa0c44b3daafa481b67e98035", "2d66ddf31ab04a89bf9823cb62de00d5",
                                                "b5c14be7779844d18dec213a513b7cf7", "008444f1c7464c3a807e633cc50a4799",
                                                "ae4a505dc4e24c36a3e5941a1e334b46", "739ee45432ab4bd6b41442d8a7252a86",
                                                "539cd92216ed43f18a7e9641128c24c1", "1f9abd52044943b890998bc98cae177c",
                                                "a954ba7f54a24f718ffe3f2db18a4b1f", "efebcb8716bb4dc4bc3f2daddad6213a",
                                                "073305060d2b4f33a927c8b6f0823f14", "438d54ccbb4c4a20bdbcd9a8b93c5a40",
                                                "93ab7269746347b28d4786893b78d6c7", "1a862d253aee49dba282021ee5573fcd",
                                                "8d637d69b2ab4a6f88db8447569d828c", "8670475f3866495d80a3c7a1054badb9",
                                                "c8cbb7a6a1b94bfea626eb37af309dfa", "9a747adab74e4c70a765a974b0c37e98",
                                                "1022b9aded8f482d93c09781684ed756", "5f8fb1311bce4d5b95d8fc89bb4b066d",
                                                "419f29fda68a4155a686b6331cc78a53", "9f3ab80a558b4eb3ba6569d230b1265b",
                                                "7b6fbffda2e14bd69a2557011885dfc1", "1e4f293f79754589be242be964b8a1af",
                                                "ca495382918f45a4a51d59092884a9d7", "754d61a5a0504d36b2aa6a0989446743",
                                                "112ce64695464882a88b205f37378ead", "e5101f200d034d7288265e4740ec3b96",
                                                "4c1c776bd82c4d78b956af7ccdece4ba", "27d54e34d66241b58881f300a2ad833d",
                                                "e58ac9f184614c64b87c4bd1dbb484e0", "e6fc78f9a1ac42cdb93eb73250ff3104",
                                                "bdd2ce6581d947f187c603bf26d8719a", "877ef8fa32ff44b5ade54639c531db5a",
                                                "64e8201155f2473f813fa9c7e83906e4", "058dd7d996194eff925bfed8e907091d",
                                                "de9e4bccb03b437a92f08779222a5909", "d99c997baa8e4629bc943d4c5c2c2fb0",
                                                "5cb44bf5f3604f8ba05396d7e59dca0c", "1b2a9b4d693c454a9f5232fbc7990811",
                                                "b9e750e3e5aa41e59a89859c00170e52", "5dc859e24b754f6eacc719800f1fc5c2",
                                                "68e07dbc7a5f4027927796b95beaee84", "8b2fd1adf9c74e858c13b2d935703832",
                                                "d44199961d24497b8f2a09e64a4d0b18", "6329647a043142778e3d59e78dce37e5",
                                                "aa69d15b7dcf4aa6a8f33c6e04c9745e", "2cff302819f342e9bcbd7d645439cd23",
                                                "a281015dea4e412a9ad98cd16c6e6c5f", "5025eae27d494a6c9e62ea976db86e4b",
                                                "102e95219a8f494c82b0caffb194e2ca", "c98abab445534426974c2e453de7c2a4",
                                                "f68e013d88e64d80bcfadf45a442f5c7", "ffbd46bcb6ce49b0b89c92d27ac88ff4",
                                                "8dd2997242ad46cda2b55f041ff69fd2", "01cf9af630134be594a2177327408ceb",
                                                "07c2f9ef950c44459da5df50b58384d1", "eb444bd280c84a22aaee1514c506e5ed",
                                                "921b067774214ffab8bb7b83b68e7619", "f54d52c68abe4d9a896c8e7e499b9db6",
                                                "6e88f1c947954b278f8f875a36fa3aa8", "7a911e886200411a9e3b268235256353",
                                                "7e0bf59fea2240f49dc8c9a363bfe033", "773ef1d873ff4803b23dc1b30fbb440a",
                                                "93cab4f1130f48e4bbed94644d4ec250", "8c4b22fbb9cd4cf9b40057578575953d",
                                                "45b5a3707b80458a89afe96c95db7172", "ec73abfe0938426382b3ffa520364aed",
                                                "85e6e12cbe504295b7cecf2b103cb4ae", "744a0df9941643e68ebe29e042f4cd64",
                                                "403a5df4208741df81fc43958631cbdc", "0906f0dfa4b849dbb1a9d1e4d625401d",
                                                "35ee8e9ba9884f948e06090b592ff058", "bc9ce52dac7f4284b7f366d1268f58d4",
                                                "111bb7d627b74e909837ef9573d94a61", "2c9ae0d297384fd687a43c0ed0d36100",
                                                "fc95a246c0164dd3b51bb6f5fe2a3bda", "fff888efa09d4e8c89ca39ac1c3f9dd9",
                                                "94e70ebba029451fa5944bfb64e64df4", "d74fa60f288446d68aa54851306916e1",
                                                "d2319e8aa6d14722a27da20e2bbdf249", "8f7cafa764bd456ba631d4e72ab2e614",
                                                "e836b69789a24ef3b0dd6bb91e0667b0", "0ade7fb72bce4009a95c83d55a67cae4",
                                                "0a42170d06af438c80ccc71b469fffbe", "62f497644c8e4014a95d061b897092c2",
                                                "6fd9e68bb37e4688921a63eb7a8bbc62", "0abaac6ff94f459291ae9e75b038c059",
                                                "b44d7bed697742608c375fe451c2df67", "1e59b021c88e45aca46171538a6aa10c",
                                                "3b27d9f7bd8c442fb3aa0ca4be3aeed1", "f69643b45bfd4262acd161eed24f4162",
                                                "a09fe766e3a24f55821f3d02ed19b220", "96bfa734bfae42d4b2c08ae079ba4ae8",
                                                "4811cfc144264d4f85351f7118d57dda", "40a71b593a4b493d94667e0cee60d1f0",
                                                "58e4a7a243774936aa49bb1acfdf80b3", "b81df8f0579342b79d277ca2b8931759",
                                                "4f25f3916d2c4dcd9602a336d579b933", "83322aeac6c349a5bbe39f8e372f26b4",
                                                "500990a5c4c748a491ed3524dc065f4e", "5e56f132aef546a694e3f707ca86c9bf",
                                                "d2441da789904428afa73c4483d18a0f", "1013e21963d3409f80a5a63c21299061",
                                                "09b78fbff9cd4ec68112d8dea5b7c17d", "4f59919e29fc40a59dcb0d2b5fffc744",
                                                "732c05a8cb63419aa7f46c548eb19fe2", "2540a77a8390484dbecf787392d8b891",
                                                "60cdf16401794b15a10fac6485c67669", "3d8ffe2a34be47f091132b60aae60a23",
                                                "f6f3ca64534d4aedaaa9c77c83a0d863", "5387807f52eb40a8817ac5b9e24a655a",
                                                "100caf68c3074ed2b11d691066b69bc5", "0986bb0c754145eb84680d29a8258504",
                                                "9849cfcb49f44baf95ed297abdb1f56f", "f5550a2e0ba944c994cbdd969a0ec266",
                                                "8060340a006046828423f4f63a6a8e8c", "9e7fca508086473cafdafa9c4a68d154",
                                                "ec76b430a9cf4db3ac8914f32132da94", "9a0703991ae344a58d34fd75907d23ac",
                                                "fedc2b80851849ef8fd3fe1e9c6dc48d", "5927a7b5ed2644d1b9a4406254541e2f",
                                                "5ccfbe9e50074f09be18f648d40edd2d", "55562e6c0b2844cf85c956847c5cd3e8",
                                                "bd869e9810ca4081b8506d677a9ca5eb",
                                                "2ad13fe818074e8e86e9bfde18baeec6"
                                            };

            // The group lookup and the value deletion both find their rows through LS_Attribute by
            // ReplicationID, so the LS_Attribute rows have to stay until DeleteAttributes runs
            // last.
            DeleteAttributeGroups(productDatabaseAccess, replicationIdsForDeletion);
            DeleteAttributeValues(productDatabaseAccess, replicationIdsForDeletion);
            DeleteAttributes(productDatabaseAccess, replicationIdsForDeletion);
        }

        /// <summary>
        /// Collects the distinct AttributeGroupID values for the given replication IDs, then
        /// deletes those groups. A failed lookup ends the collection silently, but the groups found
        /// before it are still deleted. Errors in the delete loop are not caught here and reach
        /// CleanUpLumSearchAttributes.
        /// </summary>
        private void DeleteAttributeGroups(DBA productDatabaseAccess, List<string> replicationIds)
        {
            var attributeGroupIds = new List<int>();
            try
            {
                foreach (var replicationId in replicationIds)
                {
                    // The bracketed token is the name of the parameter added to comPa below; every
                    // query in this class uses the same token style.
                    var sqlCom = "SELECT AttributeGroupID FROM LS_Attribute WHERE ReplicationID=[ReplicationId:]";
                    var comPa = new OleDatabaseCommandParameterCollection<OleDatabaseCommandParameter>();
                    comPa.Add(new OleDatabaseCommandParameter("[ReplicationId:]", OleDbType.VarChar,
                        replicationId));
                    var resultTable = productDatabaseAccess.ExecuteDBQuery(sqlCom, comPa, false);

                    // Only the first matching row is read, and IDs are kept unique: if two listed
                    // attributes both sit in group 7, group 7 is deleted once.
                    if (resultTable.Rows.Count > 0)
                    {
                        var attributeGroupIdFromDb = Convert.ToInt32(resultTable.Rows[0][0]);
                        if (!attributeGroupIds.Contains(attributeGroupIdFromDb))
                            attributeGroupIds.Add(attributeGroupIdFromDb);
                    }
                }
            }
            catch (Exception)
            {
                
            }

            foreach (var attributeGroupIdForDeletion in attributeGroupIds)
            {
                var sqlCom = "DELETE FROM LS_AttributeGroup WHERE AttributeGroupID=[AttributeGroupId:]";
                var comPa = new OleDatabaseCommandParameterCollection<OleDatabaseCommandParameter>();
                comPa.Add(new OleDatabaseCommandParameter("[AttributeGroupId:]", OleDbType.Integer,
                    attributeGroupIdForDeletion));
                productDatabaseAccess.ExecuteDBNonQuery(sqlCom, comPa, false);
            }
        }

        /// <summary>
        /// Deletes the values of each listed attribute through a subquery on LS_Attribute, so a
        /// replication ID with no attribute row deletes nothing. The first failing statement ends
        /// the loop without an error entry, and later IDs are left untouched.
        /// </summary>
        private void DeleteAttributeValues(DBA productDatabaseAccess, List<string> replicationIds)
        {
            try
            {
                foreach (var replicationId in replicationIds)
                {
                    var sqlCom =
                        "DELETE FROM LS_AttributeValues WHERE AttributeID IN (SELECT AttributeID FROM LS_Attribute WHERE ReplicationID=[ReplicationId:])";
                    var comPa = new OleDatabaseCommandParameterCollection<OleDatabaseCommandParameter>();
                    comPa.Add(new OleDatabaseCommandParameter("[ReplicationId:]", OleDbType.VarChar, replicationId));
                    productDatabaseAccess.ExecuteDBNonQuery(sqlCom, comPa, false);
                }
            }
            catch (Exception)
            {
                
            }
        }

        /// <summary>
        /// Deletes the attribute rows themselves; as with the value deletion, a failure stops the
        /// loop silently and later IDs keep their rows.
        /// </summary>
        private void DeleteAttributes(DBA productDatabaseAccess, List<string> replicationIds)
        {
            try
            {
                foreach (var replicationId in replicationIds)
                {
                    var sqlCom = "DELETE FROM LS_Attribute WHERE ReplicationID=[ReplicationId:]";
                    var comPa = new OleDatabaseCommandParameterCollection<OleDatabaseCommandParameter>();
                    comPa.Add(new OleDatabaseCommandParameter("[ReplicationId:]", OleDbType.VarChar, replicationId));
                    productDatabaseAccess.ExecuteDBNonQuery(sqlCom, comPa, false);
                }
            }
            catch (Exception)
            {
                
            }
        }

        /// <summary>
        /// Turns three yes/no LS_ attributes into Information records linked to the article node,
        /// then removes the attribute values. For each attribute, every value row is read through a
        /// join with LS_Attribute. Rows whose SingleValue converts to 1 get a new Information
        /// record, and every row is deleted afterwards, whatever its value.
        /// </summary>
        private void MovePowerSupplyAttributesToInfoTable(DBA productDatabaseAccess)
        {
            var attributesToMove = new List<string>
            {
                "93bb104944544ba9a3c6fa5005ed1ad0",
                "48a7143df8f341d59039b04b2ed10fc8",
                "63119281b7344ddca6cbd8506ba37442"
            };

            foreach (var attributeReplicationId in attributesToMove)
            {
                var sqlCom =
                    "SELECT LS_Attribute.ReplicationId, LS_Attribute.AttributeID, LS_AttributeValues.ArticleNodeId, LS_AttributeValues.SingleValue " +
                    "FROM LS_Attribute INNER JOIN LS_AttributeValues ON LS_Attribute.AttributeID = LS_AttributeValues.AttributeID " +
                    "WHERE LS_Attribute.ReplicationId = [ReplicationId:]";
                var comPa = new OleDatabaseCommandParameterCollection<OleDatabaseCommandParameter>();
                comPa.Add(new OleDatabaseCommandParameter("[ReplicationId:]", OleDbType.VarChar,
                    attributeReplicationId));
                var resultTable = productDatabaseAccess.ExecuteDBQuery(sqlCom, comPa, false);

                foreach (DataRow cRow in resultTable.Rows)
                {
                    var artNodeId = Convert.ToInt32(cRow["ArticleNodeId"]);
                    // SingleValue is a Double column, and Convert.ToInt32 rounds, so 0.6 becomes 1
                    // and counts as set while 0.4 becomes 0. A null value makes the conversion
                    // throw, which ends the whole cleanup through CleanUpLumSearchAttributes.
                    var singleValue = Convert.ToInt32(cRow["SingleValue"]);
                    var attributeId = Convert.ToInt32(cRow["AttributeID"]);

                    if (singleValue == 1)
                    {
                        var content = string.Empty;
                        // The switch covers the same three IDs as attributesToMove, so content is
                        // set for each row that reaches this point; for example, a set value of
                        // the second attribute is stored as "Single;1h".
                        switch (attributeReplicationId)
                        {
                            case "93bb104944544ba9a3c6fa5005ed1ad0":
                                content = "Central";
                                break;
                            case "48a7143df8f341d59039b04b2ed10fc8":
                                content = "Single;1h";
                                break;
                            case "63119281b7344ddca6cbd8506ba37442":
                                content = "Single;3h";
                                break;
                        }

                        // The information type is fixed for this kind of content; the
                        // current-related records in the next method use 60.
                        var typeId = 59;
                        // The ID is requested inside the row loop, right before the insert that
                        // uses it, so each moved value asks for its own ID.
                        var newId = productDatabaseAccess.GetNextFreeID("Information", false);
                        // The INSERT has no column list, so its values go to the Information
                        // columns by position: the new ID, 1, 0, the type, the content and 0.
                        // Changing the column order of Information would shift these values.
                        sqlCom = "INSERT INTO Information VALUES ([ID:], 1, 0, [InformationTypeId:], [Content:], 0)";
                        comPa = new OleDatabaseCommandParameterCollection<OleDatabaseCommandParameter>();
                        comPa.Add(new OleDatabaseCommandParameter("[ID:]", OleDbType.Integer, newId));
                        comPa.Add(new OleDatabaseCommandParameter("[InformationTypeId:]", OleDbType.Integer, typeId));
                        comPa.Add(new OleDatabaseCommandParameter("[Content:]", OleDbType.VarChar, content));
                        productDatabaseAccess.ExecuteDBNonQuery(sqlCom, comPa, false);

                        // Links the article node as parent to the new Information record as child;
                        // the trailing 0 is again placed by column position.
                        sqlCom = "INSERT INTO InformationLink VALUES ([ParentID:], [ChildID:], 0)";
                        comPa = new OleDatabaseCommandParameterCollection<OleDatabaseCommandParameter>();
                        comPa.Add(new OleDatabaseCommandParameter("[ParentID:]", OleDbType.Integer, artNodeId));
                        comPa.Add(new OleDatabaseCommandParameter("[ChildID:]", OleDbType.Integer, newId));
                        productDatabaseAccess.ExecuteDBNonQuery(sqlCom, comPa, false);
                    }
                    // Called for every joined row, so values other than 1 are removed without
                    // creating an Information record.
                    DeleteLumSearchAttributes(productDatabaseAccess, artNodeId, attributeId);
                }
            }
        }

        /// <summary>
        /// Moves current data from LS_ attributes into Information records in two passes. The first
        /// pass handles the two listed attributes and folds the values of a third attribute for the
        /// same article into the content. The second pass handles attribute ID 1286 on its own. In
        /// both passes the source values are deleted once the record is written.
        /// </summary>
        private void MoveElectricCurrentAttributesToInfoTable(DBA productDatabaseAccess)
        {
            var oldGeomIds = new List<string>
            {
                "f50a97bfcb194781a21b682e292d6ee0",
                "7078e301e24645488e8e28d04956b950"
            };

            foreach (var oldGeomId in oldGeomIds)
            {
                var sqlCom =
                    "SELECT LS_Attribute.ReplicationId, LS_Attribute.AttributeID, LS_AttributeValues.ArticleNodeId, LS_AttributeValues.SingleValue " +
                    "FROM LS_Attribute INNER JOIN LS_AttributeValues ON LS_Attribute.AttributeID = LS_AttributeValues.AttributeID " +
                    "WHERE LS_Attribute.ReplicationId = [ReplicationId:]";
                var comPa = new OleDatabaseCommandParameterCollection<OleDatabaseCommandParameter>();
                comPa.Add(new OleDatabaseCommandParameter("[ReplicationId:]", OleDbType.VarChar, oldGeomId));
                var resultTable = productDatabaseAccess.ExecuteDBQuery(sqlCom, comPa, false);

                foreach (DataRow cRow in resultTable.Rows)
                {
                    var artNodeId = Convert.ToInt32(cRow["ArticleNodeId"]);
                    var singleValue = Convert.ToInt32(cRow["SingleValue"]);
                    var attributeId = Convert.ToInt32(cRow["AttributeID"]);

                    if (singleValue == 1)
                    {
                        // Values of this attribute for the same article are read and written into
                        // the content, and then removed as separate LS_ values.
                        const string newCurrentReplicationId = "6eb6c2b34e7142909cf6a487cea8f87d";

                        const string sqlFetchValues =
                            "SELECT LS_Attribute.ReplicationId, LS_Attribute.AttributeID, LS_AttributeValues.ArticleNodeId, LS_AttributeValues.SingleValue " +
                            "FROM LS_Attribute INNER JOIN LS_AttributeValues ON LS_Attribute.AttributeID = LS_AttributeValues.AttributeID " +
                            "WHERE LS_Attribute.ReplicationId = [ReplicationId:] AND LS_AttributeValues.ArticleNodeId = [ArticleNodeId:]";

                        var comPaFetchOld = new OleDatabaseCommandParameterCollection<OleDatabaseCommandParameter>();
                        comPaFetchOld.Add(new OleDatabaseCommandParameter("[ReplicationId:]", OleDbType.VarChar,
                            newCurrentReplicationId));
                        comPaFetchOld.Add(new OleDatabaseCommandParameter("[ArticleNodeId:]", OleDbType.Integer,
                            artNodeId));

                        var resultTableOld = productDatabaseAccess.ExecuteDBQuery(sqlFetchValues, comPaFetchOld,
                            false);
                        var content = string.Empty;

                        switch (oldGeomId)
                        {
                            case "f50a97bfcb194781a21b682e292d6ee0":
                                content = "AC";
                                break;
                            case "7078e301e24645488e8e28d04956b950":
                                content = "DC";
                                break;
                        }
                        // Each value of the other attribute is prefixed with content and joined by
                        // ';': values 230 and 110 under the first ID give "AC230;AC110", and with
                        // no values the content falls back to "AC". The Double is turned into text
                        // by string concatenation, which uses the current culture, so 1.5 can come
                        // out as "1.5" or "1,5".
                        var currentsString = string.Empty;
                        foreach (DataRow cRowOld in resultTableOld.Rows)
                            currentsString += content + cRowOld["SingleValue"] + ";";
                        currentsString = currentsString.TrimEnd(';');
                        if (string.IsNullOrWhiteSpace(currentsString))
                            currentsString = content;
                        

                        // Both passes of this method write the same fixed type value.
                        var typeId = 60;
                        var newId = productDatabaseAccess.GetNextFreeID("Information", false);
                        sqlCom = "INSERT INTO Information VALUES ([ID:], 1, 0, [InformationTypeId:], [Content:], 0)";
                        comPa = new OleDatabaseCommandParameterCollection<OleDatabaseCommandParameter>();
                        comPa.Add(new OleDatabaseCommandParameter("[ID:]", OleDbType.Integer, newId));
                        comPa.Add(new OleDatabaseCommandParameter("[InformationTypeId:]", OleDbType.Integer, typeId));
                        comPa.Add(new OleDatabaseCommandParameter("[Content:]", OleDbType.VarChar, currentsString));
                        productDatabaseAccess.ExecuteDBNonQuery(sqlCom, comPa, false);

                        sqlCom = "INSERT INTO InformationLink VALUES ([ParentID:], [ChildID:], 0)";
                        comPa = new OleDatabaseCommandParameterCollection<OleDatabaseCommandParameter>();
                        comPa.Add(new OleDatabaseCommandParameter("[ParentID:]", OleDbType.Integer, artNodeId));
                        comPa.Add(new OleDatabaseCommandParameter("[ChildID:]", OleDbType.Integer, newId));
                        productDatabaseAccess.ExecuteDBNonQuery(sqlCom, comPa, false);

                        // Only the AttributeID of the first row is read, but
                        // DeleteLumSearchAttributes removes every value of that AttributeID for
                        // this article.
                        if (resultTableOld.Rows.Count > 0)
                        {
                            var attributeIdOld = Convert.ToInt32(resultTableOld.Rows[0]["AttributeID"]);
                            DeleteLumSearchAttributes(productDatabaseAccess, artNodeId, attributeIdOld);
                        }
                    }
                    // Runs for every joined row, so values other than 1 of the two listed
                    // attributes are dropped without a record.
                    DeleteLumSearchAttributes(productDatabaseAccess, artNodeId, attributeId);
                }
            }
            
            // In the second pass, attribute 1286 is addressed by its numeric AttributeID rather
            // than by replication ID, and DISTINCT gives one iteration per article even when the
            // article has several values.
            const string sqlFetchedArticleAttribute = "SELECT DISTINCT LS_AttributeValues.ArticleNodeId " +
                                     "FROM LS_AttributeValues WHERE LS_AttributeValues.AttributeID = [ValuesAttributeId:]";

            var comParam = new OleDatabaseCommandParameterCollection<OleDatabaseCommandParameter>();
            comParam.Add(new OleDatabaseCommandParameter("[ValuesAttributeId:]", OleDbType.Integer, 1286));
            var articleTable = productDatabaseAccess.ExecuteDBQuery(sqlFetchedArticleAttribute, comParam, false);

            foreach (DataRow cRow in articleTable.Rows)
            {
                var artNodeId = Convert.ToInt32(cRow["ArticleNodeId"]);

                const string sqlFetchGeometryValues = "SELECT LS_AttributeValues.SingleValue, LS_AttributeValues.AttributeID FROM LS_AttributeValues " +
                         "WHERE LS_AttributeValues.AttributeID = [ValuesAttributeId:] AND LS_AttributeValues.ArticleNodeId = [ArticleNodeId:]";

                var comPaFetchGeometries = new OleDatabaseCommandParameterCollection<OleDatabaseCommandParameter>();
                comPaFetchGeometries.Add(new OleDatabaseCommandParameter("[ValuesAttributeId:]", OleDbType.Integer, 1286));
                comPaFetchGeometries.Add(new OleDatabaseCommandParameter("[ArticleNodeId:]", OleDbType.Integer, artNodeId));
                var resultTableOld = productDatabaseAccess.ExecuteDBQuery(sqlFetchGeometryValues, comPaFetchGeometries, false);
                // Each value gets the "--" prefix, so values 3 and 5 give "--3;--5". The articles
                // come from this same attribute, so rows are normally present, and the plain "--"
                // fallback applies only when the second query returns none.
                var content = "--";
                var geomsString = string.Empty;

                foreach (DataRow cRowOld in resultTableOld.Rows)
                    geomsString += content + cRowOld["SingleValue"] + ";";
                geomsString = geomsString.TrimEnd(';');
                if (string.IsNullOrWhiteSpace(geomsString))
                    geomsString = content;

                var typeId = 60;
                var newId = productDatabaseAccess.GetNextFreeID("Information", false);
                var   sqlCom = "INSERT INTO Information VALUES ([ID:], 1, 0, [InformationTypeId:], [Content:], 0)";
                var comPa = new OleDatabaseCommandParameterCollection<OleDatabaseCommandParameter>();
                comPa.Add(new OleDatabaseCommandParameter("[ID:]", OleDbType.Integer, newId));
                comPa.Add(new OleDatabaseCommandParameter("[InformationTypeId:]", OleDbType.Integer, typeId));
                comPa.Add(new OleDatabaseCommandParameter("[Content:]", OleDbType.VarChar, geomsString));
                productDatabaseAccess.ExecuteDBNonQuery(sqlCom, comPa, false);

                sqlCom = "INSERT INTO InformationLink VALUES ([ParentID:], [ChildID:], 0)";
                comPa = new OleDatabaseCommandParameterCollection<OleDatabaseCommandParameter>();
                comPa.Add(new OleDatabaseCommandParameter("[ParentID:]", OleDbType.Integer, artNodeId));
                comPa.Add(new OleDatabaseCommandParameter("[ChildID:]", OleDbType.Integer, newId));
                productDatabaseAccess.ExecuteDBNonQuery(sqlCom, comPa, false);

                // The filter above makes this AttributeID 1286, so every value of 1286 for the
                // article is removed after its record is written.
                if (resultTableOld.Rows.Count > 0)
                {
                    var attributeIdOld = Convert.ToInt32(resultTableOld.Rows[0]["AttributeID"]);
                    DeleteLumSearchAttributes(productDatabaseAccess, artNodeId, attributeIdOld);
                }
            }
        }

        /// <summary>
        /// Removes all values that one attribute holds for one article; zero matching rows is not
        /// an error.
        /// </summary>
        private void DeleteLumSearchAttributes(DBA productDatabaseAccess, int articleNodeId, int attributeId)
        {
            const string sqlCom = "DELETE FROM LS_AttributeValues WHERE ArticleNodeID=[ArticleNodeId:] AND AttributeID=[AttributeId:]";
            var comPa = new OleDatabaseCommandParameterCollection<OleDatabaseCommandParameter>();
            comPa.Add(new OleDatabaseCommandParameter("[ArticleNodeId:]", OleDbType.Integer, articleNodeId));
            comPa.Add(new OleDatabaseCommandParameter("[AttributeId:]", OleDbType.Integer, attributeId));
            productDatabaseAccess.ExecuteDBNonQuery(sqlCom, comPa, false);
        }

        #endregion

        /// <summary>
        /// Compares the compiled version with the stored one first, so the template is opened only
        /// when an update is due: with a stored 12 this returns true at once, while a missing value
        /// reads as 0 and the full comparison runs. An exception leads to two error entries, one
        /// with the exception and one generic failure message.
        /// </summary>
        private bool UpdateDatabaseStructure(DBA productDatabaseAccess, string pathToTemplateDatabase)
        {
            var compiledDatabaseStructureVersion = GetCompiledDatabaseStructureVersion();
            var dbStructureVersion = GetIncrementalDatabaseVersion(productDatabaseAccess, false);
            if (compiledDatabaseStructureVersion <= dbStructureVersion)
                return true;

            var templateDatabaseAccess = new DBA(pathToTemplateDatabase);
            var result = false;
            try
            {
                templateDatabaseAccess.OpenDBConnection();
                result = UpdateDatabaseStructure(productDatabaseAccess, templateDatabaseAccess);
                templateDatabaseAccess.CloseDBConnection();
            }
            catch (Exception ex)
            {
                _errors.Add(new ErrorItem(ex, "UpdateDatabaseStructure() caught an unhandled exception from UpdateDatabaseIfRequired()"));
            }
            if (!result)
                _errors.Add(new ErrorItem(null, "UpdateDatabaseStructure() failed to update database structure."));

            return result;
        }

        /// <summary>
        /// Throws when the embedded template does not carry the compiled version, then returns true
        /// early if the product is already at or above it. Otherwise the comparer runs on the two
        /// file paths, and the stored version is raised only when its result includes
        /// DBStructureEqual. Any other result still returns true, so the comparison runs again on
        /// the next update.
        /// </summary>
        private bool UpdateDatabaseStructure(DBA testDba, DBA templateDba)
        {
            var templateDbStructureVersion = GetIncrementalDatabaseVersion(templateDba, false);
            var currentDbStructureVersion = GetIncrementalDatabaseVersion(testDba, false);
            var compiledDatabaseStructureVersion = GetCompiledDatabaseStructureVersion();

            // This exception is caught by the path-based overload and recorded there.
            if (templateDbStructureVersion != compiledDatabaseStructureVersion)
                throw new Exception("Included template database version differs from compiled constant.");

            if (templateDbStructureVersion <= currentDbStructureVersion)
                return true;

            var dbStructureCompare = new DBStructureComparer.DBStructureCompare();

            // The comparer receives file paths, not the DBA objects.
            var compareResult = dbStructureCompare.Compare(templateDba.PathToDatabaseFile, string.Empty,
                                                           testDba.PathToDatabaseFile, string.Empty, true);
            // testDba's connection is closed and reopened after the comparer has worked on the
            // same file, before the version is written through that connection.
            testDba.CloseDBConnection();
            testDba.OpenDBConnection();
            if ((compareResult & DBStructureComparer.CompareResult.DBStructureEqual) ==
                DBStructureComparer.CompareResult.DBStructureEqual)
            {
                // Written with the invariant culture, so the stored text is plain digits such as
                // "12", which GetIncrementalDatabaseVersion parses back.
                testDba.SetDataBaseStatus("IncrementalDatabaseVersion", templateDbStructureVersion.ToString(CultureInfo.InvariantCulture), false);
            }
            // The log keeps the comparer result both as its flag names and as the raw integer.
            testDba.AddLoggingInformation(LoggingEvent.SystemEvent, Application.ProductVersion, "Sample Vendor Ltd", String.Format("Comparer result: {0} ({1})", compareResult, (int)compareResult), false);
            return true;
        }

        /// <summary>
        /// This value must equal the IncrementalDatabaseVersion stored in the embedded template; if
        /// one is raised without the other, the inner UpdateDatabaseStructure throws and the
        /// structure update fails.
        /// </summary>
        private int GetCompiledDatabaseStructureVersion()
        {
            int version = 12;
            return version;
        }

        /// <summary>
        /// File.WriteAllBytes replaces the empty temporary file with the full template database.
        /// </summary>
        private void DeserializeTemplateDatabaseToFile(string pathToTemplateDatabase)
        {
            File.WriteAllBytes(pathToTemplateDatabase, Resource1.TemplateDatabase);
        }

        /// <summary>
        /// A failed delete is recorded but does not stop the run.
        /// </summary>
        private void DeleteTemplateDatabase(string pathToTemplateDatabase)
        {
            try
            {
                File.Delete(pathToTemplateDatabase);
            }
            catch (Exception ex)
            {
                _errors.Add(new ErrorItem(ex, "Failed to delete temporary template database."));
            }
        }

        /// <summary>
        /// Acts only when the running application reports the product name "Database Editor",
        /// compared ordinally and case-sensitively; other callers get true with no change. It keeps
        /// the previous MinRequiredDMTVersion for later checks and then stamps three status keys
        /// with the running version. No key is written when Helper.IsSecondVersionBigger(running,
        /// stored) returns true.
        /// </summary>
        private bool SetRequiredDmsVersion(DBA testDba)
        {
            var result = true;
            if (!string.Equals(Application.ProductName, "Database Editor"))
                return true;

            var lastUsedDmsVersion = testDba.GetDatabaseStatus("MinRequiredDMTVersion", false);
            // Read before it is overwritten, so the fixers later see the version this file carried
            // before the run. In this class the static value is set only here, and only when the
            // product name matches.
            Helper.LastOpenendWithDmsVersion = lastUsedDmsVersion;
            if (Helper.IsSecondVersionBigger(Application.ProductVersion, lastUsedDmsVersion))
                return true;

            try
            {
                // EnumVersion is among the stamped keys, which is why UpdateDatabase reads it
                // before this step runs.
                testDba.SetDataBaseStatus("MinRequiredDMTVersion", Application.ProductVersion, false);
                testDba.SetDataBaseStatus("EnumVersion", Application.ProductVersion, false);
                testDba.SetDataBaseStatus("DBStructure", Application.ProductVersion, false);
            }
            catch (Exception ex)
            {
                _errors.Add(new ErrorItem(ex, "Exception occured in SetRequiredDmsVersion()."));
                result = false;
            }
            return result;
        }

        private static string GetAssemblyVersion(Assembly assembly)
        {
            const string versionString = "Version=";
            var startIndex = assembly.FullName.IndexOf(versionString, StringComparison.CurrentCultureIgnoreCase) +
                             versionString.Length;
            var result = string.Empty;
            for (var i = startIndex; i < assembly.FullName.Length; i++)
            {
                var c = assembly.FullName[i];
                if (!char.IsDigit(c) && c != '.')
                    break;
                result += c;
            }
            return result;
        }

        /// <summary>
        /// Reads the file version from the version resource of the file at assembly.Location, which
        /// can differ from the assembly version in the full name.
        /// </summary>
        private static string GetAssemblyFileVersion(Assembly assembly)
        {
            return FileVersionInfo.GetVersionInfo(assembly.Location).FileVersion;
        }

        private static string GetAssemblyName(Assembly enumAssembly)
        {
            var splittedFullName = enumAssembly.FullName.Split(',');
            if (splittedFullName.Length > 0)
                return splittedFullName[0].Trim();

            return string.Empty;
        }

        /// <summary>
        /// Reimports the enums when the stored definition name differs from this assembly's name,
        /// when no version is stored under that name, or when Helper.IsSecondVersionBigger(stored,
        /// current) returns true. The two status keys are written only after ImportEnums succeeds,
        /// so a failed import is tried again on the next run.
        /// </summary>
        private bool UpdateEnums(DBA testDba)
        {
            var result = true;
            try
            {
                // The enum assembly is located through a type it defines, so its name and file
                // version come from whichever assembly holds LanguageDependentInfoTypes at run
                // time.
                var enumAssembly = Assembly.GetAssembly(typeof(LanguageDependentInfoTypes));
                var assemblyName = GetAssemblyName(enumAssembly);
                var enumVersion = GetAssemblyFileVersion(enumAssembly);
                var lastEnumVersion = testDba.GetDatabaseStatus(assemblyName, false);
                var lastEnumDefinition = testDba.GetDatabaseStatus("EnumDefinitionFileName", false);
                // The comparison ignores case, so a stored "lib" matches an assembly named "Lib".
                var isDifferentEnumDefinition = !string.Equals(assemblyName, lastEnumDefinition, StringComparison.InvariantCultureIgnoreCase);
                var isEnumEmpty = string.IsNullOrWhiteSpace(lastEnumVersion);
                // The initial true matters only when no version is stored, and that case already
                // triggers the import through isEnumEmpty.
                var isEnumOutdated = true;

                if (!isEnumEmpty)
                    isEnumOutdated = Helper.IsSecondVersionBigger(lastEnumVersion, enumVersion);

                if (isDifferentEnumDefinition || isEnumEmpty || isEnumOutdated)
                {
                    result = testDba.ImportEnums();
                    if (result)
                    {
                        testDba.SetDataBaseStatus("EnumDefinitionFileName", assemblyName, false);
                        // The version is stored under a key named after the assembly itself, next
                        // to the name kept under EnumDefinitionFileName.
                        testDba.SetDataBaseStatus(assemblyName, enumVersion, false);
                    }
                }
            }
            catch (Exception ex)
            {
                _errors.Add(new ErrorItem(ex, "Exception\u00A0occured\u00A0in\u00A0UpdateEnums()."));
                result = false;
            }
            return result;
        }

        /// <summary>
        /// Reads the stored structure version as an int. A missing or non-numeric value gives 0, so
        /// "12" yields 12 while null or "12a" yields 0, which makes any compiled version above 0
        /// look newer.
        /// </summary>
        public static int GetIncrementalDatabaseVersion(DBA dba, bool useTransaction)
        {
            var dbVersion = dba.GetDatabaseStatus("IncrementalDatabaseVersion", useTransaction);

            int result;
            if (int.TryParse(dbVersion, out result))
                return result;
            return 0;
        }

        /// <summary>
        /// Probes each LS_ table with a SELECT and creates it when the probe throws, so any probe
        /// failure, not only a missing table, leads to a CREATE attempt. The tables are checked in
        /// a fixed order. A failing CREATE or ALTER jumps to the outer catch, records one error and
        /// skips the remaining tables.
        /// </summary>
        private bool CreateLumSearchTables(DBA testDba)
        {
            var result = true;
            try
            {
                try
                {
                    testDba.ExecuteDBQuery("SELECT * FROM LS_Attribute;", null, false);
                }
                catch (Exception)
                {
                    testDba.ExecuteDBNonQuery("CREATE TABLE LS_Attribute " +
                                              "(AttributeID Long, AttributeGroupId Long, ReplicationId VarChar(255), InternalName VarChar(255), ParentId Long, AttributeType Long, DataMiningKeywords VarChar(255));", null, false);
                }

                try
                {
                    testDba.ExecuteDBQuery("SELECT * FROM LS_AttributeGroup;", null, false);
                }
                catch (Exception)
                {
                    testDba.ExecuteDBNonQuery("CREATE TABLE LS_AttributeGroup " +
                                              "(AttributeGroupID Long, ReplicationId VarChar(255), InternalName VarChar(255));", null, false);
                }

                try
                {
                    testDba.ExecuteDBQuery("SELECT * FROM LS_AttributeGroupText;", null, false);
                }
                catch (Exception)
                {
                    testDba.ExecuteDBNonQuery("CREATE TABLE LS_AttributeGroupText " +
                                              "(AttributeGroupID Long, LanguageID Long, DisplayName VarChar(255));", null, false);
                }

                try
                {
                    testDba.ExecuteDBQuery("SELECT * FROM LS_AttributeText;", null, false);
                }
                catch (Exception)
                {
                    testDba.ExecuteDBNonQuery("CREATE TABLE LS_AttributeText " +
                                              "(AttributeID Long, LanguageID Long, DisplayName VarChar(255));", null, false);
                }

                try
                {
                    testDba.ExecuteDBQuery("SELECT * FROM LS_AttributeValues;", null, false);
                }
                catch (Exception)
                {
                    testDba.ExecuteDBNonQuery("CREATE TABLE LS_AttributeValues " +
                                              "(ArticleNodeId Long, AttributeID Long, TextValue Text, MinValue Double, MaxValue Double, SingleValue Double, DataState Long, IsDataMined Long, DataMinerVersion Long);", null, false);
                }

                // Covers LS_AttributeValues tables that exist without the two data-mining columns;
                // a table created just above already has them, so this probe passes and nothing is
                // altered.
                try
                {
                    testDba.ExecuteDBQuery("SELECT IsDataMined, DataMinerVersion FROM LS_AttributeValues;", null, false);
                }
                catch (Exception)
                {
                    testDba.ExecuteDBNonQuery("ALTER TABLE LS_AttributeValues " +
                                              "ADD IsDataMined long, DataMinerVersion long;", null, false);
                }

                try
                {
                    testDba.ExecuteDBQuery("SELECT * FROM LS_AttributeTemplate;", null, false);
                }
                catch (Exception)
                {
                    // COUNTER declares TemplateId as an auto-numbered column, so later inserts get
                    // their ID from the database.
                    testDba.ExecuteDBNonQuery("CREATE TABLE LS_AttributeTemplate " +
                                              "(TemplateId COUNTER, Name Text);", null,
                                              false);
                }

                try
                {
                    testDba.ExecuteDBQuery("SELECT * FROM LS_AttributeTemplateValues;", null, false);
                }
                catch (Exception)
                {
                    testDba.ExecuteDBNonQuery("CREATE TABLE LS_AttributeTemplateValues " +
                                              "(TemplateId Long, AttributeID Long, TextValue Text, MinValue Double, MaxValue Double, SingleValue Double);", null, false);
                }
            }
            catch (Exception ex)
            {
                _errors.Add(new ErrorItem(ex, "Exception occured in CreateLumSearchTables()."));
                result = false;
            }
            return result;
        }

        #region LUM Search data import

        /// <summary>
        /// Opens a second connection to the temporary template and merges groups before attributes,
        /// because copied attributes carry the template's AttributeGroupID values. Each sub-step
        /// catches its own exceptions and returns false, while the outer catch covers failures such
        /// as opening the template. Any false result also adds a generic error entry.
        /// </summary>
        private bool UpdateLsTables(DBA productDatabaseAccess, string pathToTemplateDatabase)
        {
            var result = true;
            var templateDatabaseAccess = new DBA(pathToTemplateDatabase);
            try
            {
                templateDatabaseAccess.OpenDBConnection();
                result &= UpdateLsGroupsTable(productDatabaseAccess, templateDatabaseAccess);
                result &= UpdateLsAttributesTable(productDatabaseAccess, templateDatabaseAccess);
                // UpdateIK02Translation returns true without touching either database, so it does
                // not lower the result.
                result &= UpdateIK02Translation(productDatabaseAccess, templateDatabaseAccess);
                templateDatabaseAccess.CloseDBConnection();
            }
            catch (Exception ex)
            {
                _errors.Add(new ErrorItem(ex, "UpdateLsAttributes() caught an unhandled exception from UpdateDatabaseIfRequired()"));
                result = false;
            }
            if (!result)
                _errors.Add(new ErrorItem(null, "UpdateLsAttributes() failed to update LUMsearch attributes."));

            return result;
        }

        /// <summary>
        /// Copies template groups whose ReplicationID is missing from the product, keeping the
        /// template's numeric AttributeGroupID, and copies their texts. Existing groups are matched
        /// by ReplicationID only and get no new texts. Any exception ends the copy and returns
        /// false without an error entry.
        /// </summary>
        private bool UpdateLsGroupsTable(DBA productDatabaseAccess, DBA templateDba)
        {
            var result = true;
            try
            {
                //fetch att groups from template
                var templateAttributeGroupsQuery = "SELECT * FROM LS_AttributeGroup";
                var templateAttributeGroups = templateDba.ExecuteDBQuery(templateAttributeGroupsQuery, null, false);

                //fetch att groups from product
                var productAttributeGroupsTable = productDatabaseAccess.ExecuteDBQuery(templateAttributeGroupsQuery, null, false);
                // The product's replication IDs are collected once, and each template row is
                // checked against this list.
                var productAttributeGroups = new List<string>();

                foreach (DataRow dataRow in productAttributeGroupsTable.Rows)
                {
                    productAttributeGroups.Add(Convert.ToString(dataRow["ReplicationID"]));
                }

                //Iterate over template attgroups
                foreach (DataRow dataRow in templateAttributeGroups.Rows)
                {
                    //If productAttGroups does not contain replication id of templateAttGroup, insert it into database
                    if (!productAttributeGroups.Contains(Convert.ToString(dataRow["ReplicationID"])))
                    {
                        var databaseSqlCommand = "INSERT INTO LS_AttributeGroup (AttributeGroupID, ReplicationID, InternalName) VALUES ([AttributeGroupID:], [ReplicationID:], [InternalName:]);";
                        var databaseParamCollection = new OleDatabaseCommandParameterCollection<OleDatabaseCommandParameter>();

                        databaseParamCollection.Add(new OleDatabaseCommandParameter("[AttributeGroupID:]", OleDbType.Integer, dataRow["AttributeGroupID"]));
                        databaseParamCollection.Add(new OleDatabaseCommandParameter("[ReplicationID:]", OleDbType.VarChar, dataRow["ReplicationID"]));
                        databaseParamCollection.Add(new OleDatabaseCommandParameter("[InternalName:]", OleDbType.VarChar, dataRow["InternalName"]));
                        productDatabaseAccess.ExecuteDBNonQuery(databaseSqlCommand, databaseParamCollection, false);

                        var attributeGroupTextQuery = "SELECT * FROM LS_AttributeGroupText WHERE AttributeGroupID = [AttributeGroupId:];";
                        var textInsertQuery = "INSERT INTO LS_AttributeGroupText (AttributeGroupID, LanguageID, DisplayName) VALUES ([AttributeGroupID:], [LanguageID:], [DisplayName:]);";
                        var attGrouTextParams = new OleDatabaseCommandParameterCollection<OleDatabaseCommandParameter>();
                        attGrouTextParams.Add(new OleDatabaseCommandParameter("[AttributeGroupId:]", OleDbType.Integer, dataRow["AttributeGroupID"]));
                        // Texts are read from the template by the template's group ID, which is
                        // also the ID the group was just inserted with.
                        var templateAttributeGroupTexts = templateDba.ExecuteDBQuery(attributeGroupTextQuery, attGrouTextParams, false);

                        foreach (DataRow textDataRow in templateAttributeGroupTexts.Rows)
                        {
                            // Skips a (group, language) pair the product already has, for example
                            // when texts for that numeric group ID already exist in the product.
                            if (!DbContainsTranslation(productDatabaseAccess,
                                Convert.ToInt32(textDataRow["AttributeGroupID"]),
                                Convert.ToInt32(textDataRow["LanguageID"])))
                            {
                                var parameters = new OleDatabaseCommandParameterCollection<OleDatabaseCommandParameter>();
                                parameters.Add(new OleDatabaseCommandParameter("[AttributeGroupID:]", OleDbType.Integer, textDataRow["AttributeGroupID"]));
                                parameters.Add(new OleDatabaseCommandParameter("[LanguageID:]", OleDbType.Integer, textDataRow["LanguageID"]));
                                parameters.Add(new OleDatabaseCommandParameter("[DisplayName:]", OleDbType.VarChar, textDataRow["DisplayName"]));

                                productDatabaseAccess.ExecuteDBNonQuery(textInsertQuery, parameters, false);
                            }
                        }
                    }
                }
            }
            catch
            {
                result = false;
            }
            return result;
        }

        /// <summary>
        /// Returns true when the product holds at least one text row for the given group ID and
        /// language ID.
        /// </summary>
        private bool DbContainsTranslation(DBA productDatabaseAccess, int attributeGroupId, int languageId)
        {
            var sqlCommand = "SELECT * FROM LS_AttributeGroupText WHERE AttributeGroupID = [AttributeGroupId:] AND LanguageID = [LanguageId:];";
            var dbParameterCollection = new OleDatabaseCommandParameterCollection<OleDatabaseCommandParameter>();
            dbParameterCollection.Add(new OleDatabaseCommandParameter("[AttributeGroupId:]", OleDbType.Integer, attributeGroupId));
            dbParameterCollection.Add(new OleDatabaseCommandParameter("[LanguageId:]", OleDbType.Integer, languageId));
            var attributeTextTable = productDatabaseAccess.ExecuteDBQuery(sqlCommand, dbParameterCollection, false);
            if (attributeTextTable.Rows.Count > 0)
                return true;

            return false;
        }

        /// <summary>
        /// Applies the same merge to attributes: template rows whose ReplicationID is missing in
        /// the product are inserted with the template's AttributeID, AttributeGroupID and ParentID,
        /// and their texts are copied for languages the product lacks. The insert lists six
        /// columns, so DataMiningKeywords is left unset for copied rows. Any exception returns
        /// false without an error entry.
        /// </summary>
        private bool UpdateLsAttributesTable(DBA productDatabaseAccess, DBA templateDba)
        {
            var result = true;
            try
            {
                //fetch attributes from template
                var templateAttributeGroupsQuery = string.Format("SELECT * FROM LS_Attribute;");
                                        
                var dbCommand = "INSERT INTO LS_Attribute (AttributeID, AttributeGroupID, ReplicationID, InternalName, ParentID, AttributeType) " +
                                "VALUES ([AttributeID:], [AttributeGroupID:], [ReplicationID:], [InternalName:], [ParentID:], [AttributeType:]);";

                var templateAttributes = templateDba.ExecuteDBQuery(templateAttributeGroupsQuery, null, false);

                //fetch attributes from product
                var productAttributeGroupsTable = productDatabaseAccess.ExecuteDBQuery(templateAttributeGroupsQuery, null, false);
                var productAttributes = new List<string>();

                foreach (DataRow dataRow in productAttributeGroupsTable.Rows)
                {
                    productAttributes.Add(Convert.ToString(dataRow["ReplicationID"]));
                }

                //Iterate over template attributes
                foreach (DataRow cRow in templateAttributes.Rows)
                {
                    //If product attributes does not contain replication id of current template attribute, insert it into database
                    if (!productAttributes.Contains(Convert.ToString(cRow["ReplicationId"])))
                    {
                        var databaseParamCollection = new OleDatabaseCommandParameterCollection<OleDatabaseCommandParameter>();
                        databaseParamCollection.Add(new OleDatabaseCommandParameter("[AttributeID:]", OleDbType.Integer, cRow["AttributeID"]));
                        databaseParamCollection.Add(new OleDatabaseCommandParameter("[AttributeGroupID:]", OleDbType.Integer, cRow["AttributeGroupID"]));
                        databaseParamCollection.Add(new OleDatabaseCommandParameter("[ReplicationID:]", OleDbType.VarChar, cRow["ReplicationID"]));
                        databaseParamCollection.Add(new OleDatabaseCommandParameter("[InternalName:]", OleDbType.VarChar, cRow["InternalName"]));
                        databaseParamCollection.Add(new OleDatabaseCommandParameter("[ParentID:]", OleDbType.Integer, cRow["ParentID"]));
                        databaseParamCollection.Add(new OleDatabaseCommandParameter("[AttributeType:]", OleDbType.Integer, cRow["AttributeType"]));
                        productDatabaseAccess.ExecuteDBNonQuery(dbCommand, databaseParamCollection, false);


                        var attributeTextIdReadParameters = new OleDatabaseCommandParameterCollection<OleDatabaseCommandParameter>();
                        // The same parameter collection is used to read texts first from the
                        // template and then from the product.
                        attributeTextIdReadParameters.Add(new OleDatabaseCommandParameter("[AttributeId:]", OleDbType.Integer, Convert.ToInt32(cRow["AttributeID"])));

                        var attributeId = Convert.ToInt32(cRow["AttributeID"]);

                        var attributeTextReadCommand = "SELECT * FROM LS_AttributeText WHERE AttributeID = [AttributeId:];";
                        var attributeTextTable  = templateDba.ExecuteDBQuery(attributeTextReadCommand, attributeTextIdReadParameters, false);

                        var attributeTextInsertSqlCommand = "INSERT INTO LS_AttributeText (AttributeID, DisplayName, LanguageID) VALUES ([AttributeID:], [DisplayName:], [LanguageID:]);";

                        var dbAttributeTextTable = productDatabaseAccess.ExecuteDBQuery(attributeTextReadCommand, attributeTextIdReadParameters, false);

                        // Tuple<int,int> compares by value, so the Contains check below matches
                        // pairs by content: with (501, 1) already present, template texts for
                        // languages 1 and 2 of attribute 501 insert only language 2.
                        var textsAlreadyWritten = dbAttributeTextTable.Rows.Cast<DataRow>().Select(row => new Tuple<int, int>(Convert.ToInt32(row["AttributeID"]), Convert.ToInt32(row["LanguageID"]))).ToList();

                        foreach (DataRow textDataRow in attributeTextTable.Rows)
                        {
                            if (!textsAlreadyWritten.Contains(new Tuple<int, int>(attributeId, Convert.ToInt32(textDataRow["LanguageID"]))))
                            {
                                var parameters = new OleDatabaseCommandParameterCollection<OleDatabaseCommandParameter>();
                                parameters.Add(new OleDatabaseCommandParameter("[AttributeID:]", OleDbType.Integer, attributeId));
                                parameters.Add(new OleDatabaseCommandParameter("[DisplayName:]", OleDbType.VarChar, textDataRow["DisplayName"]));
                                parameters.Add(new OleDatabaseCommandParameter("[LanguageID:]", OleDbType.Integer, textDataRow["LanguageID"]));
                                productDatabaseAccess.ExecuteDBNonQuery(attributeTextInsertSqlCommand, parameters, false);
                            }

                        }
                    }
                }
            }
            catch
            {
                result = false;
            }
            return result;
        }

        /// <summary>
        /// Returns true without reading or writing either database.
        /// </summary>
        private bool UpdateIK02Translation(DBA productDatabaseAccess, DBA templateDba)
        {
            var result = true;
            return result;
        }

        #endregion

        /// <summary>
        /// Finds each Node of type 2, subtype 0 that has two or more children of that same type,
        /// where each child has at least one child of type 1, subtype 1. Those children are moved
        /// under a newly saved GeometryCombiOptional. The query groups parent and child IDs, the
        /// dictionary collects child IDs per parent, and each parent with two or more children is
        /// rewired in its own transaction on a reopened connection. Exceptions are not caught here.
        /// </summary>
        private static void FixEquipments(string dbPath)
        {
            var dialNativeDbAccess = new DBA(dbPath);
            dialNativeDbAccess.OpenDBConnection();
            var sqlCommand =
                          @"SELECT Node.ID AS LeoGC, Node_1.ID AS EqGC, Count(Node_2.ID) AS Anzahl
            FROM (((Node INNER JOIN NodeLink ON Node.ID = NodeLink.ParentID) INNER JOIN Node AS Node_1 ON NodeLink.ChildID = Node_1.ID) INNER JOIN NodeLink AS NodeLink_1 ON Node_1.ID = NodeLink_1.ParentID) INNER JOIN Node AS Node_2 ON NodeLink_1.ChildID = Node_2.ID
            WHERE (((Node_1.NodeTypeID)=2) AND ((Node_1.NodeSubTypeID)=0) AND ((Node.NodeTypeID)=2) AND ((Node.NodeSubTypeID)=0) AND ((Node_2.NodeTypeID)=1) AND ((Node_2.NodeSubTypeID)=1))
            GROUP BY Node.ID, Node_1.ID ORDER BY Node.ID;";
            // The query result is held in memory, so the connection is closed before the loops and
            // reopened for each parent that needs work.
            var result = dialNativeDbAccess.ExecuteDBQuery(sqlCommand, null, false);

            dialNativeDbAccess.CloseDBConnection();
            var geomToEquipmentsAssignment = new Dictionary<int, List<int>>();

            // Rows come ordered by parent ID, and the dictionary keeps every child ID per parent;
            // the Anzahl count is not read.
            foreach (DataRow dataRow in result.Rows)
            {
                var leuchtentyp = Convert.ToInt32(dataRow["LeoGC"]);
                var eqGc = Convert.ToInt32(dataRow["EqGC"]);
                if (!geomToEquipmentsAssignment.ContainsKey(leuchtentyp))
                    geomToEquipmentsAssignment[leuchtentyp] = new List<int>(new[] { eqGc });
                else
                    geomToEquipmentsAssignment[leuchtentyp].Add(eqGc);
            }

            foreach (var geomId in geomToEquipmentsAssignment.Keys)
            {
                // For example, parent 100 with children 201 and 202 gets a new node N: the link
                // 100→N is created, and 100→201 and 100→202 are replaced by N→201 and N→202. A
                // parent with a single child is left alone.
                if (geomToEquipmentsAssignment[geomId].Count >= 2)
                {
                    var geometryCombiOptional = new GeometryCombiOptional();
                    dialNativeDbAccess.OpenDBConnection();
                    // This log entry is written with the transaction flag false, before
                    // BeginTransaction, while the correction entry at the end is written inside
                    // the transaction.
                    dialNativeDbAccess.AddLoggingInformation(LoggingEvent.DataImport, Application.ProductVersion, "Sample Vendor Ltd", "GeometryCombi " + geomId + " has multiple equipments", false);
                    dialNativeDbAccess.BeginTransaction();
                    var geometryCombiOptionalGcId = dialNativeDbAccess.SaveGeometryCombiOptional(geometryCombiOptional, true);
                    dialNativeDbAccess.CreateLink(geomId, TableNames.NodeLink, geometryCombiOptionalGcId, TableNames.NodeLink, 0, true);
                    foreach (var geometryLinkToUpdate in geomToEquipmentsAssignment[geomId])
                    {
                        // Each child link is deleted from the parent and then recreated under the
                        // new node, inside the same transaction.
                        dialNativeDbAccess.DeleteLink(geomId, geometryLinkToUpdate, TableNames.NodeLink, true);
                        dialNativeDbAccess.CreateLink(geometryCombiOptionalGcId, TableNames.NodeLink, geometryLinkToUpdate, TableNames.NodeLink, 0, true);
                    }
                    dialNativeDbAccess.AddLoggingInformation(LoggingEvent.DataCorrection, Application.ProductVersion,
                        "Sample Vendor Ltd", "GeometryCombi " + geomId + ": equipments are optional now", true);
                    dialNativeDbAccess.EndTransaction();
                    dialNativeDbAccess.CloseDBConnection();
                }
            }
        }

        /// <summary>
        /// Shows the waiting window when the conditions apply, runs the fixers in a fixed order,
        /// then hides the window. Most Run methods build a new fixer instance, separate from the
        /// instances FixDataIssuesRequired built for its check.
        /// </summary>
        private void FixDataIssuesIfRequired(string pathToDatabaseToUpdate)
        {
            ShowDatabaseUpdateWindow();

            // RunFixLdcAssistant may open a modal form, so the fixers after it wait until that
            // form is closed.
            RunLampColorTemperatureSetter(pathToDatabaseToUpdate);
            RunDialDefinedFix(pathToDatabaseToUpdate);
            RunFixLdcAssistant(pathToDatabaseToUpdate);
            RunFixLampColorForAbsolutePhotometryFix(pathToDatabaseToUpdate);
            RunMultipleUsedFakelampFixer(pathToDatabaseToUpdate);
            RunEnergyLabelEnlargeFieldFixer(pathToDatabaseToUpdate);
            RunDimmable1_10LSFix(pathToDatabaseToUpdate);
            RunLUMsearchInfoToStructureFix(pathToDatabaseToUpdate);
            RunMissingArticleUpdateGuidFix(pathToDatabaseToUpdate);
            RunLumSearchElectricTranslationFixer(pathToDatabaseToUpdate);
            HideDatabaseUpdateWindow();
        }

        /// <summary>
        /// Starts the waiting window only if the ShowUpdatePendingWindow setting is on, the current
        /// process name contains "databaseeditor" in any letter case, and FixDataIssuesRequired
        /// reports work to do. Any exception is swallowed, so a window problem does not keep the
        /// fixers from running.
        /// </summary>
        private void ShowDatabaseUpdateWindow()
        {
            try
            {
                var actualProcess = Process.GetCurrentProcess();
                if (!Properties.Settings.Default.ShowUpdatePendingWindow)
                    return;

                // Only show the Window (ShowUpdatePendingInfo()) if the DatabaseEditor is the caller.
                if (!actualProcess.ProcessName.ToLower().Contains("databaseeditor"))
                    return;

                if (!FixDataIssuesRequired())
                    return;

                var databaseUpdatePendingInfoDelegate = new ThreadStart(ShowDatabaseUpdatePendingInfo);
                // The form runs its own modal loop on this separate thread, so the calling thread
                // goes on into the fixers at once; the wait cursor is set on the calling thread.
                _databaseUpdatePendingInfoWorker = new Thread(databaseUpdatePendingInfoDelegate);
                _databaseUpdatePendingInfoWorker.Start();
                Cursor.Current = Cursors.WaitCursor;
            }
            catch{}
        }

        /// <summary>
        /// Runs on the worker thread. ShowDialog blocks that thread until the form closes, so the
        /// BringToFront and Update calls after it run only then.
        /// </summary>
        public void ShowDatabaseUpdatePendingInfo()
        {
            _databaseUpdatePendingInfo = new DatabaseUpdatePendingInformation();
            _databaseUpdatePendingInfo.ShowDialog();
            _databaseUpdatePendingInfo.BringToFront();
            _databaseUpdatePendingInfo.Update();
        }

        private bool FixDataIssuesRequired()
        {
            var lumsearchInfoFixer = new LUMsearchInfoToStructureFixer();
            var lampColorTemperatureSetter = new LampColorTemperatureSetter(_errors);
            var dialDefinedFixer = new DialDefinedinfoFixer(_errors);
            var dimmable1_10LsFixer = new Dimmable1_10LSFixer(_errors);
            // Helper.LastOpenendWithDmsVersion is set by SetRequiredDmsVersion earlier in
            // UpdateDatabase, so this check depends on that step having run in the same process.
            var deprecedVersionAbsoluteFix = Helper.LastOpenendWithDmsVersion == "3.8.0.0" ||
                                             Helper.LastOpenendWithDmsVersion == "3.8.0.1";

            var absolutePhotometryFixer = new AbsolutePhotometryFixer(_errors);
            var multipleUsedFakelampFixer = new MultipleUsedFakelampFixer(_errors);
            var energyLabelEnlargeFieldFixer = new EnergyLabelEnlargeFieldFixer(_errors);
            var missingArticleUpdateGuidFixer = new MissingArticleUpdateGuidFixer();
            var lumsearchElectricTranslationFixer = new LumSearchElectricTranslationFixer();

            if (deprecedVersionAbsoluteFix || lumsearchInfoFixer.UpdateRequired() || lampColorTemperatureSetter.UpdateRequired() ||
               dialDefinedFixer.UpdateRequired() || dimmable1_10LsFixer.UpdateRequired() || absolutePhotometryFixer.UpdateRequired() || multipleUsedFakelampFixer.UpdateRequired()
               || energyLabelEnlargeFieldFixer.UpdateRequired() || missingArticleUpdateGuidFixer.UpdateRequired()
               || lumsearchElectricTranslationFixer.UpdateRequired())
            {
                return true;
            }
            return false;
        }


        /// <summary>
        /// Hides the form through Invoke, because it was created on the worker thread, then aborts
        /// that thread. Errors are swallowed, and the cursor is reset in finally whether or not a
        /// window was shown.
        /// </summary>
        private void HideDatabaseUpdateWindow()
        {
            try
            {
                if (_databaseUpdatePendingInfo != null)
                    _databaseUpdatePendingInfo.Invoke(new Action(() => _databaseUpdatePendingInfo.Hide()));
                if (_databaseUpdatePendingInfoWorker != null)
                    _databaseUpdatePendingInfoWorker.Abort();
            }
            catch { }
            finally
            {
                Cursor.Current = Cursors.Default;
            }
        }

         /// <summary>
         /// Each of these Run methods builds one fixer and passes it the file path; no connection
         /// is opened here.
         /// </summary>
         private void RunLUMsearchInfoToStructureFix(string pathToDatabaseToUpdate)
        {
            var lumsearchInfoFixer = new LUMsearchInfoToStructureFixer();
            lumsearchInfoFixer.FixIssue(pathToDatabaseToUpdate);
        }

        private void RunMissingArticleUpdateGuidFix(string pathToDatabaseToUpdate)
        {
            var missingArticleUpdateGuidFixer = new MissingArticleUpdateGuidFixer();
            missingArticleUpdateGuidFixer.FixIssue(pathToDatabaseToUpdate);
        }

        private void RunLumSearchElectricTranslationFixer(string pathToDatabaseToUpdate)
        {
            var lumsearchElectricTranslationFixer = new LumSearchElectricTranslationFixer();
            lumsearchElectricTranslationFixer.FixIssue(pathToDatabaseToUpdate);
        }

        private void RunLampColorTemperatureSetter(string pathToDatabaseToUpdate)
        {
            var lampColorTemperatureSetter = new LampColorTemperatureSetter(_errors);
            lampColorTemperatureSetter.FixIssue(pathToDatabaseToUpdate);

        }

        private void RunDialDefinedFix(string pathToDatabaseToUpdate)
        {
            var dialDefinedFixer = new DialDefinedinfoFixer(_errors);
            dialDefinedFixer.FixIssue(pathToDatabaseToUpdate);
        }

        private void RunDimmable1_10LSFix(string pathToDatabaseToUpdate)
        {
            var dimmable1_10LsFixer = new Dimmable1_10LSFixer(_errors);
            dimmable1_10LsFixer.FixIssue(pathToDatabaseToUpdate);
        }

        private void RunFixLdcAssistant(string pathToDatabaseToUpdate)
        {
            var dba = new DBA(pathToDatabaseToUpdate, false);
            try
            {
                dba.OpenDBConnection();
                var photometryDependencies = dba.GetAbsoluteGeometryPhotometryIDs(false).ToList();
                var deprecedVersionAbsoluteFix = Helper.LastOpenendWithDmsVersion == "3.8.0.0" ||
                                                 Helper.LastOpenendWithDmsVersion == "3.8.0.1";

                if (photometryDependencies.Any())
                {
                    if (deprecedVersionAbsoluteFix)
                    {
                        // The form receives the open DBA and the shared error list, and the
                        // connection is closed only after ShowDialog returns.
                        var fixForm = new AbsoluteLdcFixForm(photometryDependencies, dba, _errors);
                        fixForm.ShowDialog();
                    }
                }
            }
            catch (Exception ex)
            {
                _errors.Add(new ErrorItem(ex, "Exception occured in RunFixLdcAssistant()."));
            }
            finally
            {
                if (dba.State == ConnectionState.Open)
                    dba.CloseDBConnection();
            }            
        }

        private void RunFixLampColorForAbsolutePhotometryFix(string pathToDatabaseToUpdate)
        {
            var absolutePhotometryFixer = new AbsolutePhotometryFixer(_errors);
            absolutePhotometryFixer.FixIssue(pathToDatabaseToUpdate);
        }

        private void RunMultipleUsedFakelampFixer(string pathToDatabaseToUpdate)
        {
            var multipleUsedFakelampFixer = new MultipleUsedFakelampFixer(_errors);
            multipleUsedFakelampFixer.FixIssue(pathToDatabaseToUpdate);
        }

        private void RunEnergyLabelEnlargeFieldFixer(string pathToDatabaseToUpdate)
        {
            var energyLabelEnlargeFieldFixer = new EnergyLabelEnlargeFieldFixer(_errors);
            energyLabelEnlargeFieldFixer.FixIssue(pathToDatabaseToUpdate);

        }

        /// <summary>
        /// Creates an index named ArticleNodeID on the ArticleNodeID column of LS_AttributeValues
        /// when no index of that name exists. The format string uses {0} twice and gives "CREATE
        /// INDEX ArticleNodeID ON LS_AttributeValues (ArticleNodeID);". Returns true when the index
        /// already exists or when the statement reports more than zero affected rows; exceptions
        /// give false without an error entry.
        /// </summary>
        private bool SetIndexForLumsearchValues(DBA productDatabaseAccess)
        {
            var result = false;
            try
            {
                const string indexName = "ArticleNodeID";
                var indexExists = CheckIfIndexExists(productDatabaseAccess, indexName, "LS_AttributeValues");

                if (!indexExists)
                {
                    var createIndexSqlCommand = string.Format("CREATE INDEX {0} ON {1} ({0});", indexName,
                        "LS_AttributeValues");
                    result = 0 < productDatabaseAccess.ExecuteDBNonQuery(createIndexSqlCommand, null, false);
                }
                else
                {
                    result = true;
                }
            }
            catch (Exception)
            {
            }
            return result;
        }

        private bool CheckIfIndexExists(DBA productDatabaseAccess, string indexName, string tableName)
        {
            // The restriction array follows the OLE DB Indexes schema order (catalog, schema,
            // index name, type, table name), so only indexes of this name on this table are
            // returned; the connection has to be open.
            var schema = productDatabaseAccess.OleDbConnection.GetSchema(
                "Indexes",
                new string[] { null, null, indexName, null, tableName });
            return schema.Rows.Count > 0;
        }

        #region Import mounting types

        /// <summary>
        /// For each MountingTypeMapping ID in the template that the product lacks, copies the
        /// template's LanguageDependentInfo rows for that mapping under one new ID, links that ID
        /// under parent 2, and inserts the mapping with the template's ID and DialuxID. Any
        /// exception returns false without an error entry.
        /// </summary>
        private bool UpdateMountingTypes(DBA productDatabaseAccess, string pathToTemplateDatabase)
        {
            var result = true;
            var templateDatabaseAccess = new DBA(pathToTemplateDatabase);
            try
            {
                var readCommand = "SELECT * FROM LanguageDependentInfo WHERE ID = [ID:]";
                var templateMountingTypeMappingsSqlCommand = "SELECT * FROM MountingTypeMapping";
                var insertCommand = "INSERT INTO LanguageDependentInfo (ID, LanguageID, DialDefined, SortNo, LanguageDependentInfoTypeID, Content, TypeName, CopiedFrom) " +
                "VALUES ([ID:], [LanguageID:], [DialDefined:], [SortNo:], [LanguageDependentInfoTypeID:], [Content:], [TypeName:], [CopiedFrom:]);";

                var insertMountingTypeMapping = "INSERT INTO MountingTypeMapping (ID, DialDefined, DialuxID, LanguageDependentInfoID) " +
                                 "VALUES ([ID:], [DialDefined:], [DialuxID:], [LanguageDependentInfoID:]);";


                var templateMountingTypeMappings = templateDatabaseAccess.ExecuteDBQuery(templateMountingTypeMappingsSqlCommand, null, false);
                var productMountingTypeMappings = productDatabaseAccess.ExecuteDBQuery(templateMountingTypeMappingsSqlCommand, null, false);
                var productMountingTypeMappingsIds = new List<int>();

                foreach (DataRow dataRow in productMountingTypeMappings.Rows)
                {
                    productMountingTypeMappingsIds.Add(Convert.ToInt32(dataRow["ID"]));
                }
                foreach (DataRow cRow in templateMountingTypeMappings.Rows)
                {
                    var templateMountingTypeMappingsId = Convert.ToInt32(cRow["ID"]);

                    if (!productMountingTypeMappingsIds.Contains(templateMountingTypeMappingsId))
                    {
                        var paramCollection = new OleDatabaseCommandParameterCollection<OleDatabaseCommandParameter>();
                        paramCollection.Add(new OleDatabaseCommandParameter("[ID:]", OleDbType.Integer,
                            Convert.ToInt32(cRow["LanguageDependentInfoID"])));

                        var templateMountingTypeMappingTable = templateDatabaseAccess.ExecuteDBQuery(readCommand, paramCollection, false);

                        var productLastLangDependentInfoIdSqlCommand = "SELECT MAX(ID) as ID FROM LanguageDependentInfo";
                        var productLastId = productDatabaseAccess.ExecuteDBQuery(productLastLangDependentInfoIdSqlCommand, null, false);
                        // The new ID is MAX(ID)+1 of the product table and is computed again for
                        // each missing mapping: with a maximum of 840, the first mapping's rows
                        // get 841, and once those are inserted the next mapping gets 842. An empty
                        // table gives a null MAX, and the conversion then throws.
                        var lastProductId = Convert.ToInt32(productLastId.Rows[0]["ID"]);
                        var newId = lastProductId + 1;

                        // All language rows of one template entry share newId, so the product gets
                        // one ID with a row per language, as in the template.
                        foreach (DataRow ldiDataRow in templateMountingTypeMappingTable.Rows)
                        {
                            var insertLdiCommandParameter = new OleDatabaseCommandParameterCollection<OleDatabaseCommandParameter>();
                            insertLdiCommandParameter.Add(new OleDatabaseCommandParameter("[ID:]", OleDbType.Integer, newId));
                            insertLdiCommandParameter.Add(new OleDatabaseCommandParameter("[LanguageID:]", OleDbType.Integer,
                                ldiDataRow["LanguageID"]));
                            insertLdiCommandParameter.Add(new OleDatabaseCommandParameter("[DialDefined:]", OleDbType.Integer,
                                ldiDataRow["DialDefined"]));
                            insertLdiCommandParameter.Add(new OleDatabaseCommandParameter("[SortNo:]", OleDbType.Integer,
                                ldiDataRow["SortNo"]));
                            insertLdiCommandParameter.Add(new OleDatabaseCommandParameter("[LanguageDependentInfoTypeID:]", OleDbType.Integer,
                                ldiDataRow["LanguageDependentInfoTypeID"]));
                            insertLdiCommandParameter.Add(new OleDatabaseCommandParameter("[Content:]", OleDbType.VarChar,
                                ldiDataRow["Content"]));
                            insertLdiCommandParameter.Add(new OleDatabaseCommandParameter("[TypeName:]", OleDbType.VarChar,
                                ldiDataRow["TypeName"]));
                            insertLdiCommandParameter.Add(new OleDatabaseCommandParameter("[CopiedFrom:]", OleDbType.Integer,
                                ldiDataRow["CopiedFrom"]));

                            //Insert Ldi
                            productDatabaseAccess.ExecuteDBNonQuery(insertCommand, insertLdiCommandParameter, false);
                        }

                        //Insert Ldi-Link
                        var insertLinkCommand = "INSERT INTO LanguageDependentInfoLink (ParentID, ChildID, SortNo, TypeName) " +
                                "VALUES ([ParentID:], [ChildID:], [SortNo:], [TypeName:]);";

                        var insertLinkCommandParameter = new OleDatabaseCommandParameterCollection<OleDatabaseCommandParameter>();
                        insertLinkCommandParameter.Add(new OleDatabaseCommandParameter("[ParentID:]", OleDbType.Integer, 2));
                        insertLinkCommandParameter.Add(new OleDatabaseCommandParameter("[ChildID:]", OleDbType.Integer, newId));
                        insertLinkCommandParameter.Add(new OleDatabaseCommandParameter("[SortNo:]", OleDbType.Integer, 0));
                        insertLinkCommandParameter.Add(new OleDatabaseCommandParameter("[TypeName:]", OleDbType.VarChar, "0"));
                        productDatabaseAccess.ExecuteDBNonQuery(insertLinkCommand, insertLinkCommandParameter, false);

                        //Insert MountingTypeMapping
                        var insertMountingTypeMappingsCommandParameter = new OleDatabaseCommandParameterCollection<OleDatabaseCommandParameter>();
                        insertMountingTypeMappingsCommandParameter.Add(new OleDatabaseCommandParameter("[ID:]", OleDbType.Integer, cRow["ID"]));
                        // DialDefined is written as 1 for every copied mapping, whatever the
                        // template row holds.
                        insertMountingTypeMappingsCommandParameter.Add(new OleDatabaseCommandParameter("[DialDefined:]", OleDbType.Integer,
                            1));
                        insertMountingTypeMappingsCommandParameter.Add(new OleDatabaseCommandParameter("[DialuxID:]", OleDbType.Integer,
                            cRow["DialuxID"]));
                        insertMountingTypeMappingsCommandParameter.Add(new OleDatabaseCommandParameter("[LanguageDependentInfoID:]", OleDbType.Integer,
                            newId));

                        productDatabaseAccess.ExecuteDBNonQuery(insertMountingTypeMapping, insertMountingTypeMappingsCommandParameter, false);
                    }
                }
            }
            catch (Exception)
            {
                result = false;
            }
            return result;
        }


        /// <summary>
        /// Adds the mounting type of each listed LUMsearch attribute as an optional mounting
        /// of the luminaires that carry a value for that attribute.
        /// </summary>
        /// <param name="productDatabaseAccess"></param>
        /// <returns></returns>
        private bool ImportLumsearchMountingTypes(DBA productDatabaseAccess)
        {
            var result = true;
            try
            {
                // Item1 is the LS_ attribute's replication ID and Item3 is the mounting type that
                // is compared and written into new Mounting objects; Item2 is not read in this
                // method.
                var replicationIdTupleList = new List<Tuple<string, int, int>>()
                                     {
                                         //Int value2 represents the SortNo (templateDb), Int value3 represents formerDialuxId of mounting type
                                         new Tuple<string, int, int>("c992bba4bb93466ea2df39f1ee7772a4", 14, 2048),
                                         new Tuple<string, int, int>("f5b07c8e7cb54d3fba528b175798527a", 5, 8),
                                         new Tuple<string, int, int>("aab0835c27ec4688bad403930f9c69ea", 2, 1),
                                         new Tuple<string, int, int>("c498eae2e84b4e829fe2720ed0b632f5", 3, 2),
                                         new Tuple<string, int, int>("7bb204e7296c46cf94086a2c882018b0", 9, 128),
                                         new Tuple<string, int, int>("762469f5fabe4ed1ab1ad1169c4051bb", 17, 1),
                                         new Tuple<string, int, int>("7ded3ee2d04341ecbd7fb5152d47b7a9", 15, 1), // Typ 15 (ftDirectRowC) (new)
                                         new Tuple<string, int, int>("b3d6f8b85d9c4545965f6969bcbc1d4c", 18, 1),
                                         new Tuple<string, int, int>("2a90f95e09bf4123a215dc11277149dc", 6, 16),    // Typ 7 (ftWallMounted)
                                         new Tuple<string, int, int>("0e6c2d771130476e851ba4ee59aed179", 11, 512),
                                         new Tuple<string, int, int>("b3d6f8b85d9c4545965f6969bcbc1d4c", 18, 1),    // Typ 9 (ftWireSuspended)
                                         new Tuple<string, int, int>("ff5a4362c2514ff3a4e5f681631aac59", 15, 1),    // Typ 14 (ftRoadMounted) (new)
                                         new Tuple<string, int, int>("f67f7d479219495ea51cdf0cf3914e96", 16, 1),    // Typ 12 (ftInFieldUp) (new)
                                         new Tuple<string, int, int>("6cc42442d6ba45a185be056ab3847721", 17, 1),    // Typ 13 (ftInFieldDown) (new)
                                         new Tuple<string, int, int>("44848fe142944edc918a7a4291fd0382", 5, 8),     // Typ 6 (ftCeilingMounted)
                                         new Tuple<string, int, int>("20272a845009475f878d7bae82145cc6", 3, 2),     // Typ 16 (ftGuyWired) (new)
                                         new Tuple<string, int, int>("dcffda707f1949579007e7e5ca6ef3a9", 7, 32),    // Typ 10 (ftRecessed)
                                         new Tuple<string, int, int>("983b39a161bf47948e8de69349c6d5a4", 2, 1)      // Typ 3/Vertical (new)
                                     };

                const string fetchAttIdCommand = "SELECT AttributeID FROM LS_Attribute WHERE ReplicationID = [ReplicationID:]";
                const string fetchValuesForAttId = "SELECT * FROM LS_AttributeValues WHERE AttributeID = [AttributeID:]";
                var dbParamCollection = new OleDatabaseCommandParameterCollection<OleDatabaseCommandParameter>();

                foreach (var replicationIdTuple in replicationIdTupleList)
                {
                    //Prepare query to fetch attributeId
                    dbParamCollection = new OleDatabaseCommandParameterCollection<OleDatabaseCommandParameter>();
                    dbParamCollection.Add(new OleDatabaseCommandParameter("[ReplicationID:]", OleDbType.VarChar, replicationIdTuple.Item1));

                    //Fetch attributeId
                    var attributeIdTable = productDatabaseAccess.ExecuteDBQuery(fetchAttIdCommand, dbParamCollection, false);
                    // Rows[0] throws when the replication ID has no LS_Attribute row, which ends
                    // the whole import with false.
                    var attributeId = Convert.ToInt32(attributeIdTable.Rows[0]["AttributeID"]);

                    //Prepare query for the values of the attribute
                    dbParamCollection = new OleDatabaseCommandParameterCollection<OleDatabaseCommandParameter>();
                    dbParamCollection.Add(new OleDatabaseCommandParameter("[AttributeID:]", OleDbType.Integer, attributeId));
                    var valueTable = productDatabaseAccess.ExecuteDBQuery(fetchValuesForAttId, dbParamCollection, false);

                    if (valueTable.Rows.Count > 0)
                    {
                        // One MountingOptional gathers the new mountings from all value rows of
                        // this attribute; it is saved once after the loop and linked to
                        // luminaireId as the loop leaves it.
                        var currentArticleMountings = new MountingOptional();
                        var luminaireId = -1;

                        foreach (DataRow cRow in valueTable.Rows)
                        {
                            var articleNodeId = Convert.ToInt32(cRow["ArticleNodeID"]);
                            var incompleteData = productDatabaseAccess.GetIncompleteLuminaire(articleNodeId, 0);
                            luminaireId = incompleteData.ID;
                            var luminaireInternalName = incompleteData.InternalIdentifier;
                            Console.WriteLine(luminaireInternalName);
                            var mounting = productDatabaseAccess.GetMounting(articleNodeId, 0, false);
                            var mountingOptional = productDatabaseAccess.GetMountingOptionals(articleNodeId, 0, false);
                            
                            // A null main mounting counts as not matching, so the type can still
                            // be added as optional.
                            var isMountingMainMounting = mounting != null && mounting.MountingType == replicationIdTuple.Item3;

                            // Nothing is added when the article has no optional-mountings record,
                            // or when that record already holds a mounting of this type.
                            if (!isMountingMainMounting && mountingOptional != null)
                                if (!mountingOptional.Mountings.Exists(x => x.MountingType == replicationIdTuple.Item3))
                                {
                                    var newMounting = new Mounting();
                                    newMounting.RalnerenMountingType = replicationIdTuple.Item3;
                                    newMounting.DialDefined = 1;
                                    newMounting.MountingType = replicationIdTuple.Item3;
                                    currentArticleMountings.Mountings.Add(newMounting);
                                }
                        }
                        var newMountingOptionalId = productDatabaseAccess.SaveMountingOptionals(currentArticleMountings, false);
                        productDatabaseAccess.CreateLink(luminaireId, TableNames.NodeLink, newMountingOptionalId, TableNames.NodeLink);
                    }
                }
            }
            catch (Exception)
            {
                result = false;
            }
            return result;
        }
        #endregion
    }
}
