using System.Data;
using System.Data.SqlClient;

namespace ImprimeHorario
{
    /// <summary>
    /// The school database's answers that the form reads: the student's classes of one cycle
    /// (HorarioXAlumno) and the schedule rows that both reports show (HorarioDeInscripcionDelAlumno).
    /// </summary>
    public partial class escolarDataSet : DataSet
    {
        public escolarDataSet()
        {
            HorarioDeInscripcionDelAlumno = Tables.Add("HorarioDeInscripcionDelAlumno");
            HorarioXAlumno = Tables.Add("HorarioXAlumno");
        }

        public DataTable HorarioDeInscripcionDelAlumno { get; private set; }

        public DataTable HorarioXAlumno { get; private set; }
    }
}

namespace ImprimeHorario.escolarDataSetTableAdapters
{
    /// <summary>
    /// What both table adapters share: the connection, which starts with the setting's connection
    /// string, and the call of a stored procedure of the school database into a table.
    /// </summary>
    public abstract class escolarTableAdapter
    {
        private SqlConnection _connection;

        public bool ClearBeforeFill { get; set; }

        internal SqlConnection Connection
        {
            get
            {
                if (_connection == null)
                    _connection = new SqlConnection(Properties.Settings.Default.escolarConnectionString);
                return _connection;
            }
        }

        // Runs the stored procedure with each value as the parameter of the same place in nombres.
        protected int LlenaConProcedimiento(DataTable tabla, string procedimiento, string[] nombres, params object[] valores)
        {
            using (SqlCommand comando = new SqlCommand(procedimiento, Connection))
            {
                comando.CommandType = CommandType.StoredProcedure;
                for (int i = 0; i < nombres.Length; i++)
                    comando.Parameters.AddWithValue("@" + nombres[i], valores[i]);
                if (ClearBeforeFill)
                    tabla.Clear();
                return new SqlDataAdapter(comando).Fill(tabla);
            }
        }
    }

    public class HorarioXAlumnoTableAdapter : escolarTableAdapter
    {
        public DataTable GetData(int clave_unica, string ciclo, string desc_cic)
        {
            DataTable tabla = new DataTable("HorarioXAlumno");
            LlenaConProcedimiento(tabla, "HorarioXAlumno", new[] { "clave_unica", "ciclo", "desc_cic" },
                                  clave_unica, ciclo, desc_cic);
            return tabla;
        }
    }

    public class HorarioDeInscripcionDelAlumnoTableAdapter : escolarTableAdapter
    {
        private static readonly string[] parametros =
        {
            "desc_periodo", "renglon1", "renglon2", "renglon3", "renglon4", "renglon5", "renglon6", "renglon7",
            "renglon8", "renglon9", "renglon10", "renglon11", "renglon12", "renglon13", "renglon14", "renglon15",
            "logo", "clave_unica", "clave_carrera", "clave_plan_estudios"
        };

        public int Fill(DataTable dataTable, string desc_periodo, string renglon1, string renglon2, string renglon3,
                        string renglon4, string renglon5, string renglon6, string renglon7, string renglon8,
                        string renglon9, string renglon10, string renglon11, string renglon12, string renglon13,
                        string renglon14, string renglon15, string logo, int clave_unica, string clave_carrera,
                        int clave_plan_estudios)
        {
            return LlenaConProcedimiento(dataTable, "HorarioDeInscripcionDelAlumno", parametros,
                                         desc_periodo, renglon1, renglon2, renglon3, renglon4, renglon5, renglon6,
                                         renglon7, renglon8, renglon9, renglon10, renglon11, renglon12, renglon13,
                                         renglon14, renglon15, logo, clave_unica, clave_carrera, clave_plan_estudios);
        }
    }
}
