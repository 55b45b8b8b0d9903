// Does the desktop client's part: creates the data server (the client does it through COM, ProgId
// KNmRnoelBD.KNmRnoel), connects it, logs in, saves a data packet and reads it back.
// Usage: Example.exe HOST:PORT SERVICE USER PASSWORD
using KNmRnoelBD;
using System;
using System.Text;

namespace Example
{
    public static class Program
    {
        public static int Main(string[] args)
        {
            var bd = new KNmRnoel();
            bd.Set_Appserver(args[0], args[1]);
            if (bd.ProgramLogin(new object[] { args[2], args[3] }, out object dataOut, out string error) == 1)
            {
                Console.WriteLine("Login refused: " + error);
                return 1;
            }
            Console.WriteLine("Server date: " + bd.BuscarFechaServidor());

            object owner = null, prms = DBNull.Value;
            bd.AS_ApplyUpdates("dsExample", Encoding.UTF8.GetBytes("1;Ana;Nomina"), -1, out int errors, ref owner);
            var packet = (byte[])bd.AS_GetRecords("dsExample", -1, out int recs, 0, "", ref prms, ref owner);
            Console.WriteLine("Read back " + recs + " packet: " + Encoding.UTF8.GetString(packet));
            Console.WriteLine("Providers: " + bd.AS_GetProviderNames());
            bd.Dispose();
            return 0;
        }
    }
}
