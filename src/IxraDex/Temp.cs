/*
 * Holds one static MesWorkForm reference shared process-wide; it starts null, so any reader must
 * handle null until something assigns it.
 */
using System.Data.SqlClient;
using System.Net.Http;
using System.Runtime.InteropServices.ComTypes;
using System.Web.Http;
using DC_A95;
using DataLinkMesWork;
using MW_Log;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using WeifenLuo.WinFormsUI.Docking;
using static System.Collections.Specialized.BitVector32;
using Image = System.Drawing.Image;

namespace IxraDex
{
    public class Temp
    {
        public static MesWorkForm mesWorkForm = null;
    }
}
