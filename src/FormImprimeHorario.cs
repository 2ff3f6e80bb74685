/*
 * Builds and shows a student's printable weekly schedule for one period. The constructor stores
 * the student and period data, then points both table adapters at the given connection string. On
 * load, genera_infoCeldas asks horarioXAlumnoTableAdapter for the student's classes and places
 * them on a 15-row by 6-column grid. Each row becomes one string whose cells are joined by '~'.
 * The rows, a '~'-joined header string and a legend of language and modality tags go to
 * HorarioDeInscripcionDelAlumnoTableAdapter.Fill. One of the two report viewers is then shown,
 * depending on whether the sixth grid column holds any class.
 */
using System;
using System.Collections;
using System.Data;
using System.Windows.Forms;
using Microsoft.Reporting.WinForms;
using ImprimeHorario.escolarDataSetTableAdapters;

namespace ImprimeHorario
{
    public partial class FormImprimeHorario : Form
    {
        private string desc_periodo;
        private string clave_unica;
        private string nombre;
        private string gen;
        private string carrera;
        private string clave_carrera;
        private string clave_plan_estudios;
        /// <summary>
        /// Overwritten in the constructor with the caller's connection string, which replaces
        /// whatever the adapters were built with.
        /// </summary>
        private string CADENA_CONEXION = "";

        public FormImprimeHorario(string cadena_conexion, string periodo_tmp, string clave_unica_tmp,
                                  string nombre_tmp, string generacion_tmp, string carrera_tmp,
                                  string clave_carrera_tmp, string clave_plan_estudios_tmp)
        {
            CADENA_CONEXION = cadena_conexion;
            desc_periodo = periodo_tmp;
            clave_unica = clave_unica_tmp;
            nombre = nombre_tmp;
            gen = generacion_tmp;
            carrera = carrera_tmp;
            // Runs before clave_carrera is set and before InitializeComponent, and only touches
            // the carrera field.
            arregla_nombre_carrera();
            clave_carrera = clave_carrera_tmp;
            clave_plan_estudios = clave_plan_estudios_tmp;
            InitializeComponent();
            // Must follow InitializeComponent, because the table adapters are created there and
            // are null before it.
            cambiaCadenaConexion(CADENA_CONEXION);
        }

        private void cambiaCadenaConexion(string cadena_conexion)
        {
            HorarioDeInscripcionDelAlumnoTableAdapter.Connection.ConnectionString = cadena_conexion;
            horarioXAlumnoTableAdapter.Connection.ConnectionString = cadena_conexion;
        }

        /// <summary>
        /// Restores accents in the program name; the full "Maestria en Ciencias del Habitat" phrase
        /// is replaced before the bare "Maestria", so the phrase still matches and becomes "MCH".
        /// </summary>
        private void arregla_nombre_carrera()
        {
            carrera = carrera.Replace("Maestria en Ciencias del Habitat", "MCH");
            carrera = carrera.Replace("Grafico", "Gráfico");
            carrera = carrera.Replace("Edificacion", "Edificación");
            carrera = carrera.Replace("Administracion", "Administración");
            carrera = carrera.Replace("Construccion", "Construcción");
            carrera = carrera.Replace("Comun", "Común");
            carrera = carrera.Replace("Maestria", "Maestría");
            carrera = carrera.Replace("Tipografico", "Tipográfico");
            carrera = carrera.Replace("Orientacion", "Orientación");
            carrera = carrera.Replace("Conservacion", "Conservación");
            carrera = carrera.Replace("Restauracion", "Restauración");
        }

        private void FormImprimeHorario_Load(object sender, EventArgs e)
        {
            // Uppercases the name and strips accents from the five vowels, undoing the accents
            // added in the constructor; Ñ is kept.
            carrera = carrera.ToUpper().Replace("Á", "A").Replace("É", "E").Replace("Í", "I").Replace("Ó", "O").Replace("Ú", "U");
            // Fourteen '~' split into exactly 15 empty strings, one per grid row, which
            // genera_infoCeldas appends to.
            string cadena = "~~~~~~~~~~~~~~";
            string[] renglones = cadena.Split('~');
            genera_infoCeldas(ref renglones);
            string logo = desc_periodo + "~" + clave_unica + "~" + nombre + "~" + gen + "~" + carrera + "~" +
                          obtenNome_IdiMod(renglones);

            // clave_unica and clave_plan_estudios must be numeric; Convert.ToInt32 throws
            // FormatException otherwise.
            HorarioDeInscripcionDelAlumnoTableAdapter.Fill(
                this.escolarDataSet.HorarioDeInscripcionDelAlumno,
                desc_periodo, renglones[0], renglones[1], renglones[2], renglones[3], renglones[4],
                renglones[5], renglones[6], renglones[7], renglones[8], renglones[9],
                renglones[10], renglones[11], renglones[12], renglones[13], renglones[14],
                logo, Convert.ToInt32(clave_unica), clave_carrera, Convert.ToInt32(clave_plan_estudios));

            bool extendido = false;
            for (int i = 0; i < 15; i++)
            {
                // Each row ends with "~", so index 5 is the sixth cell; a blank there is " ",
                // which Trim makes empty.
                if (renglones[i].Split('~')[5].Trim() != "")
                {
                    extendido = true;
                    break;
                }
            }

            if (extendido)
            {
                reportViewerHorarioDeInscripcion.Visible = true;
                reportViewerHorarioDeInscripcionCorto.Visible = false;
                this.reportViewerHorarioDeInscripcion.RefreshReport();
                reportViewerHorarioDeInscripcion.SetDisplayMode(DisplayMode.PrintLayout);
                reportViewerHorarioDeInscripcion.ZoomMode = ZoomMode.FullPage;
            }
            else
            {
                reportViewerHorarioDeInscripcionCorto.Visible = true;
                reportViewerHorarioDeInscripcion.Visible = false;
                this.reportViewerHorarioDeInscripcionCorto.RefreshReport();
                reportViewerHorarioDeInscripcionCorto.SetDisplayMode(DisplayMode.PrintLayout);
                reportViewerHorarioDeInscripcionCorto.ZoomMode = ZoomMode.FullPage;
            }
            
            // Refreshes both viewers again after the branch, whichever one is visible.
            reportViewerHorarioDeInscripcionCorto.RefreshReport();
            this.reportViewerHorarioDeInscripcion.RefreshReport();
        }

        private void genera_infoCeldas(ref string[] informacion)
        {
            ArrayList celdas = new ArrayList();
            // 90 cells are 15 rows × 6 columns, stored row by row; " " marks an empty cell.
            for (int i = 1; i <= 90; i++)
                celdas.Add(" ");

            // Order matters: the first matching period name wins, and an unmatched name leaves
            // desc_cic empty.
            string desc_cic = desc_periodo.Contains("AÑO") ? "AN" :
                              desc_periodo.Contains("AGOSTO-DICIEMBRE") ? "S1" :
                              desc_periodo.Contains("INVIERNO") ? "IV" :
                              desc_periodo.Contains("ENERO-JUNIO") ? "S2" :
                              desc_periodo.Contains("VERANO") ? "VE" :
                              desc_periodo.Contains("SEPTIEMBRE-DICIEMBRE") ? "C1" :
                              desc_periodo.Contains("ENERO-ABRIL") ? "C2" :
                              desc_periodo.Contains("MAYO-AGOSTO") ? "C3" : "";

            // Takes the year after the first '-' and the next space, dropping a ')'. For "X
            // (AGOSTO-DICIEMBRE N)" the text is "N)", giving N.
            int anio_cic_inicio = Convert.ToInt32(desc_periodo.Split('-')[1].Split(' ')[1].Replace(')', ' ').Trim());
            // Periods that open a school year look forward one year and the rest look back, so
            // AGOSTO-DICIEMBRE N and ENERO-JUNIO N+1 both give ciclo "N-(N+1)".
            int anio_cic_fin = desc_cic == "AN" || desc_cic == "S1" || desc_cic == "IV" || desc_cic == "C1"
                ? anio_cic_inicio + 1
                : anio_cic_inicio - 1;
            string ciclo = (anio_cic_inicio < anio_cic_fin)
                ? anio_cic_inicio.ToString() + "-" + anio_cic_fin.ToString()
                : anio_cic_fin.ToString() + "-" + anio_cic_inicio.ToString();

            DataTable tabla_horarios = this.horarioXAlumnoTableAdapter.GetData(Convert.ToInt32(clave_unica), ciclo, desc_cic);

            for (int i = 0; i < tabla_horarios.Rows.Count; i++)
            {
                int max_nombres_materia = 50;
                // Each '¥' becomes 'Ñ', then the name is cut to at most 50 characters.
                string nombre_materia = tabla_horarios.Rows[i]["nombre_materia"].ToString().Replace('¥', 'Ñ');
                nombre_materia = nombre_materia.Substring(0, nombre_materia.Length > max_nombres_materia ? max_nombres_materia : nombre_materia.Length);
                int max_nombres_profesor = 50;
                // A professor id of "0" leaves the professor line as a single space.
                string nombres_profesor = tabla_horarios.Rows[i]["rpe_profesor"].ToString() == "0"
                    ? " "
                    : tabla_horarios.Rows[i]["apellido_paterno_profesor"].ToString().Trim().Replace('¥', 'Ñ') + " "
                      + tabla_horarios.Rows[i]["apellido_materno_profesor"].ToString().Trim().Replace('¥', 'Ñ') + " "
                      + tabla_horarios.Rows[i]["nombre_profesor"].ToString().Trim().Replace('¥', 'Ñ');
                nombres_profesor = nombres_profesor.Substring(0, nombres_profesor.Length > max_nombres_profesor ? max_nombres_profesor : nombres_profesor.Length);

                // The cell text has three lines: subject, professor, then group, room and any
                // language/modality tags. A later class in the same cell overwrites an earlier
                // one.
                analizaHorario(ref celdas, tabla_horarios.Rows[i]["dias"].ToString(), tabla_horarios.Rows[i]["hora_inicio"].ToString(), tabla_horarios.Rows[i]["hora_final"].ToString(),
                                nombre_materia + "\r\n" + nombres_profesor + "\r\n" + tabla_horarios.Rows[i]["clave_habitat"].ToString()
                                + "-" + tabla_horarios.Rows[i]["clave_grupo"].ToString() + "   " + tabla_horarios.Rows[i]["clave_salon"].ToString()
                                + obtenDesc_IdiMod(tabla_horarios.Rows[i]["id_idioma_materia"].ToString(), tabla_horarios.Rows[i]["id_modalidad_clases"].ToString()));
            }

            // Cell i goes to row i / 6; for example cell 13 lands in row 2 as its second entry,
            // and every cell is followed by '~'.
            for (int i = 0; i < celdas.Count; i++)
            {
                int renglon = i / 6;
                informacion[renglon] += celdas[i] + "~";
            }
        }

        /// <summary>
        /// Joins all 15 rows and lists a legend entry for each tag present, trimming the trailing
        /// ", "; the result is empty when no tag appears.
        /// </summary>
        private string obtenNome_IdiMod(string[] informacion)
        {
            string linea = "";
            for (int i = 0; i < 15; i++)
                linea += informacion[i];
            string nomenclatura = "";
            if (linea.Contains("(ING)")) nomenclatura += "ING = clase impartida en ingles, ";
            if (linea.Contains("(IDI)")) nomenclatura += "IDI = clase impartida en otro idioma, ";
            if (linea.Contains("(DIS)")) nomenclatura += "DIS = clase a distancia, ";
            if (linea.Contains("(HIB)")) nomenclatura += "HIB = clase híbrida, ";
            return nomenclatura.TrimEnd(' ', ',');
        }

        private string obtenDesc_IdiMod(string id_idioma_materia, string id_modalidad_clases)
        {
            // Only ids "2" and "3" produce tags; any other value, including empty, adds nothing,
            // so a class can carry zero, one or two tags such as " (ING) (DIS)".
            string idioma = id_idioma_materia == "2" ? " (ING)" :
                            id_idioma_materia == "3" ? " (IDI)" : "";
            string modalidad = id_modalidad_clases == "2" ? " (DIS)" :
                               id_modalidad_clases == "3" ? " (HIB)" : "";
            return idioma + modalidad;
        }

        /// <summary>
        /// A struct, so each horario.Add boxes a copy, which lets divideEnVarios reuse one local
        /// for every slot.
        /// </summary>
        private struct HoraClase
        {
            public int renglon;
            public int columna;
            public string informacion;
        };

        private void analizaHorario(ref ArrayList celdas, string dias, string hora_inicio, string hora_fin, string informacion)
        {
            ArrayList horario = new ArrayList();
            divideEnVarios(ref horario, dias.Trim(), hora_inicio.Trim(), hora_fin.Trim(), informacion);
            if (horario != null)
            {
                for (int i = 0; i < horario.Count; i++)
                {
                    HoraClase hora = (HoraClase)horario[i];
                    // Row-major index into the 90 cells, matching the row = i / 6 split in
                    // genera_infoCeldas.
                    celdas[hora.renglon * 6 + hora.columna] = hora.informacion;
                }
            }
        }

        /// <summary>
        /// Expands one class into one slot per day digit and per whole hour. For dias "135", hours
        /// 8 to 10, digits 1, 3, 5 give columns 0, 2, 4 and hours 8 and 9 give rows 1 and 2, so six
        /// slots.
        /// </summary>
        private void divideEnVarios(ref ArrayList horario, string dias, string hora_inicio, string hora_fin, string informacion)
        {
            HoraClase hora;

            for (int i = 0; i < dias.Length; i++)
            {
                int dia = -1;
                try
                {
                    // Starts at -1 so day digit 1 becomes column 0; digit 0 stays negative and a
                    // non-digit, including a space that trims to empty, throws and is reset to -1,
                    // so both are skipped.
                    dia += Convert.ToInt32(dias[i].ToString().Trim());
                }
                catch
                {
                    dia = -1;
                }
                if (dia >= 0)
                {
                    int inicio = -1;
                    try
                    {
                        // Convert.ToDecimal then a cast truncates fractional hours, so "8.5"
                        // counts as 8.
                        inicio = (int)Convert.ToDecimal(hora_inicio);
                    }
                    catch
                    {
                        inicio = -1;
                    }
                    int final = -1;
                    try
                    {
                        final = (int)Convert.ToDecimal(hora_fin);
                    }
                    catch
                    {
                        final = -1;
                    }
                    if (inicio >= 0 && final >= 0)
                    {
                        // End hour is exclusive, and an end not after the start adds no slots.
                        for (int j = inicio; j < final; j++)
                        {
                            hora.columna = dia;
                            // Hour 7 maps to row 0, so the 15 rows cover starting hours 7 through
                            // 21.
                            hora.renglon = j - 7;
                            hora.informacion = informacion;
                            horario.Add(hora);
                        }
                    }
                }
            }
        }
    }
}
