using Microsoft.Reporting.WinForms;
using ImprimeHorario.escolarDataSetTableAdapters;

namespace ImprimeHorario
{
    partial class FormImprimeHorario
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            Microsoft.Reporting.WinForms.ReportDataSource reportDataSource1 = new Microsoft.Reporting.WinForms.ReportDataSource();
            Microsoft.Reporting.WinForms.ReportDataSource reportDataSource2 = new Microsoft.Reporting.WinForms.ReportDataSource();
            this.HorarioDeInscripcionDelAlumnoBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.escolarDataSet = new ImprimeHorario.escolarDataSet();
            this.labelENCABEZADO_INSCRIPCIONES = new System.Windows.Forms.Label();
            this.panel1 = new System.Windows.Forms.Panel();
            this.reportViewerHorarioDeInscripcionCorto = new Microsoft.Reporting.WinForms.ReportViewer();
            this.HorarioDeInscripcionDelAlumnoTableAdapter = new ImprimeHorario.escolarDataSetTableAdapters.HorarioDeInscripcionDelAlumnoTableAdapter();
            this.horarioXAlumnoBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.horarioXAlumnoTableAdapter = new ImprimeHorario.escolarDataSetTableAdapters.HorarioXAlumnoTableAdapter();
            this.reportViewerHorarioDeInscripcion = new Microsoft.Reporting.WinForms.ReportViewer();
            ((System.ComponentModel.ISupportInitialize)(this.HorarioDeInscripcionDelAlumnoBindingSource)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.escolarDataSet)).BeginInit();
            this.panel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.horarioXAlumnoBindingSource)).BeginInit();
            this.SuspendLayout();
            // 
            // HorarioDeInscripcionDelAlumnoBindingSource
            // 
            this.HorarioDeInscripcionDelAlumnoBindingSource.DataMember = "HorarioDeInscripcionDelAlumno";
            this.HorarioDeInscripcionDelAlumnoBindingSource.DataSource = this.escolarDataSet;
            // 
            // escolarDataSet
            // 
            this.escolarDataSet.DataSetName = "escolarDataSet";
            this.escolarDataSet.SchemaSerializationMode = System.Data.SchemaSerializationMode.IncludeSchema;
            // 
            // labelENCABEZADO_INSCRIPCIONES
            // 
            this.labelENCABEZADO_INSCRIPCIONES.AutoSize = true;
            this.labelENCABEZADO_INSCRIPCIONES.Font = new System.Drawing.Font("Arial", 26.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelENCABEZADO_INSCRIPCIONES.ForeColor = System.Drawing.Color.Black;
            this.labelENCABEZADO_INSCRIPCIONES.Location = new System.Drawing.Point(386, 15);
            this.labelENCABEZADO_INSCRIPCIONES.Name = "labelENCABEZADO_INSCRIPCIONES";
            this.labelENCABEZADO_INSCRIPCIONES.Size = new System.Drawing.Size(457, 40);
            this.labelENCABEZADO_INSCRIPCIONES.TabIndex = 153;
            this.labelENCABEZADO_INSCRIPCIONES.Text = "IMPRESIÓN DEL HORARIO";
            // 
            // panel1
            // 
            this.panel1.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(247)))), ((int)(((byte)(237)))), ((int)(((byte)(215)))));
            this.panel1.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.panel1.Controls.Add(this.reportViewerHorarioDeInscripcionCorto);
            this.panel1.Controls.Add(this.reportViewerHorarioDeInscripcion);
            this.panel1.Location = new System.Drawing.Point(41, 61);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(1127, 805);
            this.panel1.TabIndex = 154;
            // 
            // reportViewerHorarioDeInscripcionCorto
            // 
            reportDataSource1.Name = "DataSet1";
            reportDataSource1.Value = this.HorarioDeInscripcionDelAlumnoBindingSource;
            this.reportViewerHorarioDeInscripcionCorto.LocalReport.DataSources.Add(reportDataSource1);
            this.reportViewerHorarioDeInscripcionCorto.LocalReport.ReportEmbeddedResource = "ImprimeHorario.ReporteImprimeHorarioCorto.rdlc";
            this.reportViewerHorarioDeInscripcionCorto.Location = new System.Drawing.Point(16, 16);
            this.reportViewerHorarioDeInscripcionCorto.Name = "reportViewerHorarioDeInscripcionCorto";
            this.reportViewerHorarioDeInscripcionCorto.Size = new System.Drawing.Size(1093, 772);
            this.reportViewerHorarioDeInscripcionCorto.TabIndex = 1;
            // 
            // HorarioDeInscripcionDelAlumnoTableAdapter
            // 
            this.HorarioDeInscripcionDelAlumnoTableAdapter.ClearBeforeFill = true;
            // 
            // horarioXAlumnoBindingSource
            // 
            this.horarioXAlumnoBindingSource.DataMember = "HorarioXAlumno";
            this.horarioXAlumnoBindingSource.DataSource = this.escolarDataSet;
            // 
            // horarioXAlumnoTableAdapter
            // 
            this.horarioXAlumnoTableAdapter.ClearBeforeFill = true;
            // 
            // reportViewerHorarioDeInscripcion
            // 
            reportDataSource2.Name = "DataSet1";
            reportDataSource2.Value = this.HorarioDeInscripcionDelAlumnoBindingSource;
            this.reportViewerHorarioDeInscripcion.LocalReport.DataSources.Add(reportDataSource2);
            this.reportViewerHorarioDeInscripcion.LocalReport.ReportEmbeddedResource = "ImprimeHorario.ReporteImprimeHorario.rdlc";
            this.reportViewerHorarioDeInscripcion.Location = new System.Drawing.Point(16, 16);
            this.reportViewerHorarioDeInscripcion.Name = "reportViewerHorarioDeInscripcion";
            this.reportViewerHorarioDeInscripcion.Size = new System.Drawing.Size(1093, 772);
            this.reportViewerHorarioDeInscripcion.TabIndex = 2;
            // 
            // FormImprimeHorario
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(217)))), ((int)(((byte)(221)))), ((int)(((byte)(235)))));
            this.ClientSize = new System.Drawing.Size(1202, 876);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.labelENCABEZADO_INSCRIPCIONES);
            this.ForeColor = System.Drawing.Color.Black;
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MaximumSize = new System.Drawing.Size(1218, 915);
            this.MinimizeBox = false;
            this.MinimumSize = new System.Drawing.Size(1218, 915);
            this.Name = "FormImprimeHorario";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = " ";
            this.Load += new System.EventHandler(this.FormImprimeHorario_Load);
            ((System.ComponentModel.ISupportInitialize)(this.HorarioDeInscripcionDelAlumnoBindingSource)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.escolarDataSet)).EndInit();
            this.panel1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.horarioXAlumnoBindingSource)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private System.Windows.Forms.Label labelENCABEZADO_INSCRIPCIONES;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.BindingSource HorarioDeInscripcionDelAlumnoBindingSource;
        private ImprimeHorario.escolarDataSet escolarDataSet;
        private ImprimeHorario.escolarDataSetTableAdapters.HorarioDeInscripcionDelAlumnoTableAdapter HorarioDeInscripcionDelAlumnoTableAdapter;
        private System.Windows.Forms.BindingSource horarioXAlumnoBindingSource;
        private ImprimeHorario.escolarDataSetTableAdapters.HorarioXAlumnoTableAdapter horarioXAlumnoTableAdapter;
        private Microsoft.Reporting.WinForms.ReportViewer reportViewerHorarioDeInscripcionCorto;
        private Microsoft.Reporting.WinForms.ReportViewer reportViewerHorarioDeInscripcion;
    }
}
