// Stand-in application server: the real one can't be had here. It serves IKNmRnoelWCF over net.tcp
// with the binding and known-types behavior of KactusDiscovery, one instance per session, and answers
// each call from its input. Provider data is kept in memory for the life of the process.
using KactusDiscovery;
using KNmRnoelBD.ServiceReference;
using System;
using System.Collections.Generic;
using System.Linq;
using System.ServiceModel;
using System.Threading;

namespace AppServer
{
    [ServiceBehavior(InstanceContextMode = InstanceContextMode.PerSession, IncludeExceptionDetailInFaults = true)]
    public class AppServer : IKNmRnoelWCF
    {
        /// <summary>What the sessions did, a line each, as "user/company: call".</summary>
        public static readonly List<string> Log = new List<string>();
        private static readonly Dictionary<string, object> data = new Dictionary<string, object>();
        private static readonly Dictionary<string, object> parameters = new Dictionary<string, object>();

        private string user;
        private string company = "";

        public static void Main(string[] args)
        {
            Open(args[0], args[1]);
            Console.WriteLine("Serving net.tcp://" + args[0] + "/" + args[1]);
            Thread.Sleep(Timeout.Infinite);
        }

        public static ServiceHost Open(string server, string service)
        {
            var host = new ServiceHost(typeof(AppServer));
            KnownTypesSerializer.Apply(host.AddServiceEndpoint(typeof(IKNmRnoelWCF), KnownTypesSerializer.CreateBinding(), "net.tcp://" + server + "/" + service));
            host.Open();
            return host;
        }

        private void Record(string call)
        {
            if (user == null)
                throw new FaultException("No hay sesión iniciada: " + call);
            string line = user + "/" + company + ": " + call;
            lock (Log)
                Log.Add(line);
            Console.WriteLine(line);
        }

        public int ProgramLogin(object[] pDataIN, out object[] pDataOUT, out string pStError)
        {
            pDataOUT = null;
            if (string.IsNullOrEmpty(pDataIN[0] as string) || string.IsNullOrEmpty(pDataIN[1] as string))
            {
                pStError = "Usuario o clave vacíos";
                return 1;
            }
            user = (string)pDataIN[0];
            Record("ProgramLogin");
            pDataOUT = new object[] { user, DateTime.Now };
            pStError = "";
            return 0;
        }

        public DateTime BuscarFechaServidor()
        {
            Record("BuscarFechaServidor");
            return DateTime.Now;
        }

        public int Generic(object[] pDataIN, out object[] pDataOUT)
        {
            Record("Generic");
            pDataOUT = pDataIN;
            return pDataIN.Length;
        }

        public void AsignaEmpresa(object[] pDataIN)
        {
            Record("AsignaEmpresa " + pDataIN[0]);
            company = Convert.ToString(pDataIN[0]);
        }

        public void ActualizarSalidas(string pStCodProg)
        {
            Record("ActualizarSalidas " + pStCodProg);
            if (string.IsNullOrEmpty(pStCodProg))
                throw new FaultException("Falta el código del programa");
        }

        public int GenerarRMT(object[] pDataIN)
        {
            Record("GenerarRMT " + string.Join(",", pDataIN));
            return pDataIN.Length;
        }

        public void BuscarPathProgramaArreglo(object[] pArrPrograma, string pStParams, string pStTipUsua, string pStCodUsua, out object[] pDataOUT)
        {
            Record("BuscarPathProgramaArreglo " + string.Join(",", pArrPrograma));
            pDataOUT = pArrPrograma.Select(code => (object)(pStParams + "/" + code)).ToArray();
        }

        public int EjecutarSQL(object[] pDataIN, out object[] pDataOUT, out string pStError)
        {
            Record("EjecutarSQL " + pDataIN[0]);
            pDataOUT = null;
            if (string.IsNullOrEmpty(pDataIN[0] as string))
            {
                pStError = "Sentencia SQL vacía";
                return 1;
            }
            pDataOUT = pDataIN;
            pStError = "";
            return 0;
        }

        private static object Find(Dictionary<string, object> store, string providerName)
        {
            lock (store)
                return store.TryGetValue(providerName, out object value) ? value : null;
        }

        private static void Keep(Dictionary<string, object> store, string providerName, object value)
        {
            lock (store)
                store[providerName] = value;
        }

        public object AS_ApplyUpdates(string ProviderName, object Delta, int MaxErrors, out int ErrorCount, ref object OwnerData)
        {
            Record("AS_ApplyUpdates " + ProviderName);
            Keep(data, ProviderName, Delta);
            ErrorCount = 0;
            return null;
        }

        public object AS_GetRecords(string ProviderName, int Count, out int RecsOut, int Options, string CommandText, ref object[] Params, ref object OwnerData)
        {
            Record("AS_GetRecords " + ProviderName + " " + CommandText);
            object value = Find(data, ProviderName);
            RecsOut = value == null ? 0 : 1;
            return value;
        }

        public object AS_DataRequest(string ProviderName, object[] Data)
        {
            Record("AS_DataRequest " + ProviderName);
            return Data;
        }

        public object AS_GetProviderNames()
        {
            Record("AS_GetProviderNames");
            lock (data)
                lock (parameters)
                    return string.Join("\n", data.Keys.Union(parameters.Keys));
        }

        public object AS_GetParams(string ProviderName, ref object OwnerData)
        {
            Record("AS_GetParams " + ProviderName);
            return Find(parameters, ProviderName);
        }

        public object AS_RowRequest(string ProviderName, object Row, int RequestType, ref object OwnerData)
        {
            Record("AS_RowRequest " + ProviderName);
            return Row;
        }

        public void AS_Execute(string ProviderName, string CommandText, ref object Params, ref object OwnerData)
        {
            Record("AS_Execute " + ProviderName + " " + CommandText);
            Keep(parameters, ProviderName, Params);
        }
    }
}
