using System;
using System.Data;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using System.Windows.Forms;
using Microsoft.Reporting.WinForms;
using Xunit;

namespace ImprimeHorario.Tests
{
    // Opens FormImprimeHorario as the enrolment program does, against the database stand-in of
    // stubs/ServidorEscolar with its sample data, and reads what the visible report is given.
    public class PruebasFormImprimeHorario
    {
        private const string EneroJunio = "SEMESTRE (ENERO-JUNIO 2024)";
        private static readonly int puerto = IniciaServidor();

        private static int IniciaServidor()
        {
            TcpListener libre = new TcpListener(IPAddress.Loopback, 0);
            libre.Start();
            int puerto = ((IPEndPoint)libre.LocalEndpoint).Port;
            libre.Stop();
            new Thread(() => ServidorEscolar.Programa.Main(new[] { puerto.ToString(), System.IO.Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "HorarioXAlumno.tsv") })) { IsBackground = true }.Start();
            for (int intento = 0; ; intento++)
            {
                try
                {
                    new TcpClient("127.0.0.1", puerto).Close();
                    return puerto;
                }
                catch (SocketException) when (intento < 50)
                {
                    Thread.Sleep(100);
                }
            }
        }

        private static Form Abre(string periodo, string clave_unica, string carrera)
        {
            Form form = new FormImprimeHorario("Data Source=127.0.0.1," + puerto + ";Initial Catalog=escolar;User ID=prueba;Password=prueba",
                                               periodo, clave_unica, "PEREZ GOMEZ ANA", "2021", carrera, "12", "2019");
            form.Show();
            return form;
        }

        private static ReportViewer Visor(Form form, string nombre)
        {
            return (ReportViewer)form.Controls.Find(nombre, true).Single();
        }

        // The rows of the report's data source; the cells of one hour row are its '~'-separated horario.
        private static string[][] Celdas(ReportViewer visor, out string[] encabezado)
        {
            DataRowView[] renglones = ((BindingSource)visor.LocalReport.DataSources.Single().Value).Cast<DataRowView>().ToArray();
            Assert.Equal(Enumerable.Range(7, 15), renglones.Select(r => (int)r["hora"]));
            encabezado = renglones[0]["logo"].ToString().Split('~');
            return renglones.Select(r => r["horario"].ToString().Split('~')).ToArray();
        }

        [Fact]
        public void AlumnoDeLunesAViernesVeElReporteCorto()
        {
            using (Form form = Abre(EneroJunio, "250001", "Maestria en Ciencias del Habitat con Orientacion en Conservacion"))
            {
                ReportViewer corto = Visor(form, "reportViewerHorarioDeInscripcionCorto");
                Assert.True(corto.Visible);
                Assert.False(Visor(form, "reportViewerHorarioDeInscripcion").Visible);
                string[][] celdas = Celdas(corto, out string[] encabezado);
                // ARQUITECTURA I: days 1, 3 and 5 from 7 to 9; the end hour is not filled.
                string arquitectura = "ARQUITECTURA I\r\nLOPEZ MORALES MARIA\r\nARQ-01   A-12 (ING)";
                Assert.Equal(new[] { arquitectura, " ", arquitectura, " ", arquitectura, " ", "" }, celdas[0]);
                Assert.Equal(celdas[0], celdas[1]);
                Assert.StartsWith("HISTORIA DE LA ARQUITECTURA\r\n", celdas[9 - 7][1]);
                Assert.Equal(" ", celdas[9 - 7][0]);
                Assert.Equal(" ", celdas[11 - 7][1]);
                // The career is abbreviated, upper-cased and without accents; the legend names the one tag.
                Assert.Equal(new[] { EneroJunio, "250001", "PEREZ GOMEZ ANA", "2021", "MCH CON ORIENTACION EN CONSERVACION",
                                     "ING = clase impartida en ingles" }, encabezado);
            }
        }

        [Fact]
        public void AlumnoConClaseEnSabadoVeElReporteExtendido()
        {
            using (Form form = Abre(EneroJunio, "250002", "Licenciatura en Diseño Grafico"))
            {
                Assert.True(Visor(form, "reportViewerHorarioDeInscripcion").Visible);
                Assert.False(Visor(form, "reportViewerHorarioDeInscripcionCorto").Visible);
            }
        }

        [Fact]
        public void ElPeriodoLlevaALasClasesDeSuCiclo()
        {
            // AGOSTO-DICIEMBRE 2023 and ENERO-JUNIO 2024 are both of the cycle 2023-2024, as S1 and S2.
            using (Form form = Abre("SEMESTRE (AGOSTO-DICIEMBRE 2023)", "250001", "Arquitectura"))
            {
                string[][] celdas = Celdas(Visor(form, "reportViewerHorarioDeInscripcionCorto"), out _);
                Assert.StartsWith("GEOMETRIA DESCRIPTIVA\r\n", celdas[8 - 7][0]);
                Assert.DoesNotContain(celdas.SelectMany(c => c), c => c.Contains("ARQUITECTURA I"));
            }
        }

        [Fact]
        public void LaCeldaMuestraMateriaProfesorYEtiquetas()
        {
            using (Form form = Abre(EneroJunio, "250002", "Licenciatura en Diseño Grafico"))
            {
                string[][] celdas = Celdas(Visor(form, "reportViewerHorarioDeInscripcion"), out string[] encabezado);
                // '¥' is shown as 'Ñ', and the teacher is cut to 50 characters.
                Assert.Equal("DIBUJO ARQUITECTONICO\r\nNUÑEZ DE LA GARZA VILLARREAL MARIA JOSEFINA GUADAL\r\nDG-01   D-4 (IDI) (DIS)", celdas[8 - 7][5]);
                // The subject is cut to 50 characters, and rpe_profesor 0 leaves the teacher line blank.
                Assert.Equal("TALLER DE INTEGRACION DE PROYECTOS ARQUITECTONICOS\r\n \r\nDG-02   T-3 (HIB)", celdas[10 - 7][2]);
                Assert.Equal("IDI = clase impartida en otro idioma, DIS = clase a distancia, HIB = clase híbrida", encabezado[5]);
                // The classes with blank hours and with day 0 are left out.
                Assert.DoesNotContain(celdas.SelectMany(c => c), c => c.Contains("SEMINARIO") || c.Contains("PRACTICAS"));
            }
        }
    }
}
