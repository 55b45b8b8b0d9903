/*
 * These tests run the KNmRnoel client against the stub AppServer, hosted in the same process on a
 * loopback port. Each test instance opens its own host and points the client at it, and Dispose
 * releases the client and then aborts the host. Most tests call Login first, because the stub
 * faults any call made before ProgramLogin in that session. The stub's Log and provider stores are
 * static, so they carry over between tests and host restarts. For that reason, assertions look for
 * one line, or count lines for a user name that only one test uses.
 */
using KNmRnoelBD;
using System;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Runtime.InteropServices;
using System.ServiceModel;
using Xunit;

namespace KNmRnoelBD.Tests
{
    public class KNmRnoelTests : IDisposable
    {
        private readonly string server;
        private ServiceHost host;
        private readonly KNmRnoel bd = new KNmRnoel();

        public KNmRnoelTests()
        {
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            // Port 0 lets the system pick a free port, and its number is read before Stop releases
            // the port for the host to bind.
            server = "127.0.0.1:" + ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            host = AppServer.AppServer.Open(server, "KNmRnoel");
            bd.Set_Appserver(server, "KNmRnoel");
        }

        public void Dispose()
        {
            bd.Dispose();
            host.Abort();
        }

        private void Login(string user = "ana")
        {
            Assert.Equal(0, bd.ProgramLogin(new object[] { user, "clave" }, out object dataOut, out string error));
            // The stub answers a login with { user, DateTime.Now }, so the first element echoes
            // the user name.
            Assert.Equal(user, ((object[])dataOut)[0]);
        }

        private static bool Logged(string line)
        {
            // Service threads add to Log under this same lock in the stub's Record.
            lock (AppServer.AppServer.Log)
                return AppServer.AppServer.Log.Contains(line);
        }

        [Fact]
        public void LoginRefusedGivesTheServersErrorText()
        {
            Assert.Equal(1, bd.ProgramLogin(new object[] { "ana", "" }, out object dataOut, out string error));
            Assert.Equal("Usuario o clave vacíos", error);
        }

        [Fact]
        public void ServerFaultsComeBackAsComExceptionWithTheServersMessage()
        {
            // With no login, the stub's Record throws "No hay sesión iniciada:
            // BuscarFechaServidor", so only the start of the message is compared.
            var ex = Assert.Throws<COMException>(() => bd.BuscarFechaServidor());
            Assert.StartsWith("No hay sesión iniciada", ex.Message);
            Login();
            Assert.Equal("Falta el código del programa", Assert.Throws<COMException>(() => bd.ActualizarSalidas("")).Message);
        }

        [Fact]
        public void SavedDataIsReadBack()
        {
            Login();
            var packet = new byte[100000];
            // 100000 bytes is more than the default net.tcp message limit of 65536, so this passes
            // only with the raised limits of CreateBinding. The nonzero last byte makes a
            // cut-short packet fail the comparison.
            packet[99999] = 7;
            object owner = null;
            // The stub returns null here, and the test expects the client to give DBNull.Value for
            // it.
            Assert.Equal(DBNull.Value, bd.AS_ApplyUpdates("clientes", packet, -1, out int errors, ref owner));
            Assert.Equal(0, errors);

            object prms = new object[] { 1, "a" };
            Assert.Equal(packet, bd.AS_GetRecords("clientes", -1, out int recs, 0, null, ref prms, ref owner));
            Assert.Equal(1, recs);
            // The stub never assigns Params, yet the test expects the client to hand back "" in
            // prms.
            Assert.Equal("", prms);
            Assert.Contains("clientes", ((string)bd.AS_GetProviderNames()).Split('\n'));
        }

        [Fact]
        public void ExecuteKeepsParamsAndRequestsEchoTheirInput()
        {
            Login();
            object owner = null;
            object prms = new object[] { "x", new object[] { 1, 2 } };
            bd.AS_Execute("pedidos", "DELETE FROM PEDIDOS", ref prms, ref owner);
            Assert.Equal(prms, bd.AS_GetParams("pedidos", ref owner));
            // No AsignaEmpresa ran in this session, so the company part of the log line is empty.
            Assert.True(Logged("ana/: AS_Execute pedidos DELETE FROM PEDIDOS"));
            Assert.Equal("fila", bd.AS_RowRequest("pedidos", "fila", 1, ref owner));
            Assert.Equal(new object[] { "d", 3 }, bd.AS_DataRequest("pedidos", new object[] { "d", 3 }));
        }

        [Fact]
        public void DbNullInputsGoOutAsTheCodeSays()
        {
            Login();
            // A DBNull.Value input is expected to reach the server as { "" }, which the stub
            // echoes back. Generic then counts its one element.
            Assert.Equal(new object[] { "" }, bd.AS_DataRequest("p", DBNull.Value));
            Assert.Equal(1, bd.Generic(DBNull.Value, out object dataOut));
            Assert.Equal(new object[] { "" }, dataOut);

            object prms = DBNull.Value, owner = null;
            // Nothing was ever stored under "vacio", so the stub finds null and reports 0 records.
            Assert.Null(bd.AS_GetRecords("vacio", -1, out int recs, 0, "SELECT 1", ref prms, ref owner));
            Assert.Equal(0, recs);
            Assert.Equal("", prms);
        }

        [Fact]
        public void GenericPassesNestedArrays()
        {
            Login();
            var input = new object[] { "a", new object[] { 1, new object[] { "b" } } };
            // Generic returns the length of the top-level array only: "a" and the nested array
            // give 2.
            Assert.Equal(2, bd.Generic(input, out object dataOut));
            Assert.Equal(input, dataOut);
        }

        [Fact]
        public void ServerDateIsNow()
        {
            Login();
            Assert.InRange(bd.BuscarFechaServidor(), DateTime.Now.AddMinutes(-1), DateTime.Now.AddMinutes(1));
        }

        [Fact]
        public void CompanyProgramExitsRmtAndPathsReachTheServer()
        {
            Login("luis");
            bd.AsignaEmpresa(new object[] { "E01" });
            bd.ActualizarSalidas("NM001");
            // AsignaEmpresa set the company on this session's server instance, so later lines read
            // "luis/E01".
            Assert.True(Logged("luis/E01: ActualizarSalidas NM001"));
            Assert.Equal(3, bd.GenerarRMT(new object[] { "r1", "r2", "r3" }));
            Assert.True(Logged("luis/E01: GenerarRMT r1,r2,r3"));
            bd.BuscarPathProgramaArreglo(new object[] { "NM001", "NM002" }, "/prog", "A", "luis", out object paths);
            // The stub prefixes each program code with pStParams and "/".
            Assert.Equal(new object[] { "/prog/NM001", "/prog/NM002" }, paths);
        }

        [Fact]
        public void EjecutarSqlRunsOrGivesItsErrorText()
        {
            Login();
            Assert.Equal(0, bd.EjecutarSQL(new object[] { "UPDATE T SET A = ?", 5 }, out object dataOut, out string error));
            Assert.Equal(new object[] { "UPDATE T SET A = ?", 5 }, dataOut);
            Assert.Equal(1, bd.EjecutarSQL(new object[] { "" }, out dataOut, out error));
            Assert.Equal("Sentencia SQL vacía", error);
        }

        private void Restart()
        {
            // Aborting the host drops the session. The new host serves a fresh instance whose user
            // is null, so the client must log in again.
            host.Abort();
            host = AppServer.AppServer.Open(server, "KNmRnoel");
        }

        [Fact]
        public void LostConnectionLogsInAgainAndRetries()
        {
            Login("rosa");
            object owner = null, prms = DBNull.Value;
            Restart();
            Assert.Equal(DBNull.Value, bd.AS_ApplyUpdates("nomina", new byte[] { 1, 2 }, -1, out int errors, ref owner));
            Restart();
            // The bytes saved before the last restart are still there, because the stub's data
            // store is static for the process.
            Assert.Equal(new byte[] { 1, 2 }, bd.AS_GetRecords("nomina", -1, out int recs, 0, "", ref prms, ref owner));
            Restart();
            Assert.Equal(0, bd.EjecutarSQL(new object[] { "SELECT 1" }, out object dataOut, out string error));
            lock (AppServer.AppServer.Log)
                Assert.Equal(4, AppServer.AppServer.Log.Count(l => l == "rosa/: ProgramLogin"));
        }

        [Fact]
        public void CallsAfterDisposeFail()
        {
            Login();
            bd.Dispose();
            Assert.Throws<COMException>(() => bd.BuscarFechaServidor());
        }
    }
}
