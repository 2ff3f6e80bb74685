using System;
using System.Windows.Forms;
using ImprimeHorario;

namespace Ejemplo
{
    // Opens the schedule dialog as the enrolment program does. Arguments: connection string, period,
    // clave única, name, generation, career, clave de carrera, clave del plan de estudios.
    static class Program
    {
        [STAThread]
        static void Main(string[] args)
        {
            Application.EnableVisualStyles();
            using (FormImprimeHorario form = new FormImprimeHorario(args[0], args[1], args[2], args[3],
                                                                    args[4], args[5], args[6], args[7]))
                form.ShowDialog();
        }
    }
}
