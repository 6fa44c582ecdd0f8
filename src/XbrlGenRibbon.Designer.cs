namespace ExcelXBRLGen

{

    partial class XbrlGenRibbon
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

        #region Component Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(XbrlGenRibbon));
			this.tabAddIns = new Microsoft.Office.Tools.Ribbon.RibbonTab();
			this.tabXbrlGen = new Microsoft.Office.Tools.Ribbon.RibbonTab();
			this.groupXbrlGen = new Microsoft.Office.Tools.Ribbon.RibbonGroup();
			this.cmdLoad = new Microsoft.Office.Tools.Ribbon.RibbonButton();
			this.cmdSave = new Microsoft.Office.Tools.Ribbon.RibbonButton();
			this.cmdSaveAs = new Microsoft.Office.Tools.Ribbon.RibbonButton();
			this.cmdGenerateXbrl = new Microsoft.Office.Tools.Ribbon.RibbonButton();
			this.grpDimensions = new Microsoft.Office.Tools.Ribbon.RibbonGroup();
			this.cmdConfigureDomains = new Microsoft.Office.Tools.Ribbon.RibbonButton();
			this.cmdEditDomains = new Microsoft.Office.Tools.Ribbon.RibbonButton();
			this.box1 = new Microsoft.Office.Tools.Ribbon.RibbonBox();
			this.cboDom = new Microsoft.Office.Tools.Ribbon.RibbonDropDown();
			this.cmdEditOneDomain = new Microsoft.Office.Tools.Ribbon.RibbonButton();
			this.grpRendering = new Microsoft.Office.Tools.Ribbon.RibbonGroup();
			this.cmdShowTrees = new Microsoft.Office.Tools.Ribbon.RibbonButton();
			this.cmdReviewValues = new Microsoft.Office.Tools.Ribbon.RibbonButton();
			this.grmFormulas = new Microsoft.Office.Tools.Ribbon.RibbonGroup();
			this.cmdShowFormulas = new Microsoft.Office.Tools.Ribbon.RibbonButton();
			this.grpHipercube = new Microsoft.Office.Tools.Ribbon.RibbonGroup();
			this.btnHypercubesDefinition = new Microsoft.Office.Tools.Ribbon.RibbonButton();
			this.grpParameters = new Microsoft.Office.Tools.Ribbon.RibbonGroup();
			this.btnEntryPoint = new Microsoft.Office.Tools.Ribbon.RibbonButton();
			this.btnExportParameters = new Microsoft.Office.Tools.Ribbon.RibbonButton();
			this.tabAddIns.SuspendLayout();
			this.tabXbrlGen.SuspendLayout();
			this.groupXbrlGen.SuspendLayout();
			this.grpDimensions.SuspendLayout();
			this.box1.SuspendLayout();
			this.grpRendering.SuspendLayout();
			this.grmFormulas.SuspendLayout();
			this.grpHipercube.SuspendLayout();
			this.grpParameters.SuspendLayout();
			this.SuspendLayout();
			// 
			// tabAddIns
			// 
			this.tabAddIns.ControlId.ControlIdType = Microsoft.Office.Tools.Ribbon.RibbonControlIdType.Office;
			resources.ApplyResources(this.tabAddIns, "tabAddIns");
			this.tabAddIns.Name = "tabAddIns";
			// 
			// tabXbrlGen
			// 
			this.tabXbrlGen.Groups.Add(this.groupXbrlGen);
			this.tabXbrlGen.Groups.Add(this.grpDimensions);
			this.tabXbrlGen.Groups.Add(this.grpRendering);
			this.tabXbrlGen.Groups.Add(this.grmFormulas);
			this.tabXbrlGen.Groups.Add(this.grpHipercube);
			this.tabXbrlGen.Groups.Add(this.grpParameters);
			resources.ApplyResources(this.tabXbrlGen, "tabXbrlGen");
			this.tabXbrlGen.Name = "tabXbrlGen";
			// 
			// groupXbrlGen
			// 
			this.groupXbrlGen.Items.Add(this.cmdLoad);
			this.groupXbrlGen.Items.Add(this.cmdSave);
			this.groupXbrlGen.Items.Add(this.cmdSaveAs);
			this.groupXbrlGen.Items.Add(this.cmdGenerateXbrl);
			resources.ApplyResources(this.groupXbrlGen, "groupXbrlGen");
			this.groupXbrlGen.Name = "groupXbrlGen";
			// 
			// cmdLoad
			// 
			this.cmdLoad.Image = global::ExcelXBRLGen.Properties.Resources.browse;
			resources.ApplyResources(this.cmdLoad, "cmdLoad");
			this.cmdLoad.Name = "cmdLoad";
			this.cmdLoad.ShowImage = true;
			this.cmdLoad.Click += new System.EventHandler<Microsoft.Office.Tools.Ribbon.RibbonControlEventArgs>(this.cmdLoad_Click);
			// 
			// cmdSave
			// 
			this.cmdSave.Image = global::ExcelXBRLGen.Properties.Resources.save;
			resources.ApplyResources(this.cmdSave, "cmdSave");
			this.cmdSave.Name = "cmdSave";
			this.cmdSave.ShowImage = true;
			this.cmdSave.Click += new System.EventHandler<Microsoft.Office.Tools.Ribbon.RibbonControlEventArgs>(this.cmdSave_Click);
			// 
			// cmdSaveAs
			// 
			this.cmdSaveAs.Image = global::ExcelXBRLGen.Properties.Resources.save;
			resources.ApplyResources(this.cmdSaveAs, "cmdSaveAs");
			this.cmdSaveAs.Name = "cmdSaveAs";
			this.cmdSaveAs.ShowImage = true;
			this.cmdSaveAs.Click += new System.EventHandler<Microsoft.Office.Tools.Ribbon.RibbonControlEventArgs>(this.cmdSaveAs_Click);
			// 
			// cmdGenerateXbrl
			// 
			this.cmdGenerateXbrl.Image = global::ExcelXBRLGen.Properties.Resources.generate;
			resources.ApplyResources(this.cmdGenerateXbrl, "cmdGenerateXbrl");
			this.cmdGenerateXbrl.Name = "cmdGenerateXbrl";
			this.cmdGenerateXbrl.ShowImage = true;
			this.cmdGenerateXbrl.Click += new System.EventHandler<Microsoft.Office.Tools.Ribbon.RibbonControlEventArgs>(this.cmdGenerateXbrl_Click);
			// 
			// grpDimensions
			// 
			this.grpDimensions.Items.Add(this.cmdConfigureDomains);
			this.grpDimensions.Items.Add(this.cmdEditDomains);
			this.grpDimensions.Items.Add(this.box1);
			resources.ApplyResources(this.grpDimensions, "grpDimensions");
			this.grpDimensions.Name = "grpDimensions";
			// 
			// cmdConfigureDomains
			// 
			this.cmdConfigureDomains.Image = global::ExcelXBRLGen.Properties.Resources.dimension;
			resources.ApplyResources(this.cmdConfigureDomains, "cmdConfigureDomains");
			this.cmdConfigureDomains.Name = "cmdConfigureDomains";
			this.cmdConfigureDomains.ShowImage = true;
			this.cmdConfigureDomains.Click += new System.EventHandler<Microsoft.Office.Tools.Ribbon.RibbonControlEventArgs>(this.cmdConfigureDatapoints_Click);
			// 
			// cmdEditDomains
			// 
			this.cmdEditDomains.Image = global::ExcelXBRLGen.Properties.Resources.addTable;
			resources.ApplyResources(this.cmdEditDomains, "cmdEditDomains");
			this.cmdEditDomains.Name = "cmdEditDomains";
			this.cmdEditDomains.ShowImage = true;
			this.cmdEditDomains.Click += new System.EventHandler<Microsoft.Office.Tools.Ribbon.RibbonControlEventArgs>(this.cmdEditDimensions_Click);
			// 
			// box1
			// 
			this.box1.Items.Add(this.cboDom);
			this.box1.Items.Add(this.cmdEditOneDomain);
			this.box1.Name = "box1";
			// 
			// cboDom
			// 
			this.cboDom.Image = global::ExcelXBRLGen.Properties.Resources.dimension;
			resources.ApplyResources(this.cboDom, "cboDom");
			this.cboDom.Name = "cboDom";
			this.cboDom.ShowImage = true;
			this.cboDom.ShowItemImage = false;
			this.cboDom.ShowLabel = false;
			// 
			// cmdEditOneDomain
			// 
			this.cmdEditOneDomain.Image = global::ExcelXBRLGen.Properties.Resources.addTable;
			resources.ApplyResources(this.cmdEditOneDomain, "cmdEditOneDomain");
			this.cmdEditOneDomain.Name = "cmdEditOneDomain";
			this.cmdEditOneDomain.ShowImage = true;
			this.cmdEditOneDomain.ShowLabel = false;
			this.cmdEditOneDomain.Click += new System.EventHandler<Microsoft.Office.Tools.Ribbon.RibbonControlEventArgs>(this.cmdEditOneDimension_Click);
			// 
			// grpRendering
			// 
			this.grpRendering.Items.Add(this.cmdShowTrees);
			this.grpRendering.Items.Add(this.cmdReviewValues);
			resources.ApplyResources(this.grpRendering, "grpRendering");
			this.grpRendering.Name = "grpRendering";
			// 
			// cmdShowTrees
			// 
			this.cmdShowTrees.Image = global::ExcelXBRLGen.Properties.Resources.seeTree;
			resources.ApplyResources(this.cmdShowTrees, "cmdShowTrees");
			this.cmdShowTrees.Name = "cmdShowTrees";
			this.cmdShowTrees.ShowImage = true;
			this.cmdShowTrees.Click += new System.EventHandler<Microsoft.Office.Tools.Ribbon.RibbonControlEventArgs>(this.cmdShowTrees_Click);
			// 
			// cmdReviewValues
			// 
			this.cmdReviewValues.Image = global::ExcelXBRLGen.Properties.Resources.validate;
			resources.ApplyResources(this.cmdReviewValues, "cmdReviewValues");
			this.cmdReviewValues.Name = "cmdReviewValues";
			this.cmdReviewValues.ShowImage = true;
			this.cmdReviewValues.Click += new System.EventHandler<Microsoft.Office.Tools.Ribbon.RibbonControlEventArgs>(this.cmdReviewValues_Click);
			// 
			// grmFormulas
			// 
			this.grmFormulas.Items.Add(this.cmdShowFormulas);
			resources.ApplyResources(this.grmFormulas, "grmFormulas");
			this.grmFormulas.Name = "grmFormulas";
			// 
			// cmdShowFormulas
			// 
			this.cmdShowFormulas.Image = global::ExcelXBRLGen.Properties.Resources.formula;
			resources.ApplyResources(this.cmdShowFormulas, "cmdShowFormulas");
			this.cmdShowFormulas.Name = "cmdShowFormulas";
			this.cmdShowFormulas.ShowImage = true;
			this.cmdShowFormulas.Click += new System.EventHandler<Microsoft.Office.Tools.Ribbon.RibbonControlEventArgs>(this.cmdShowFormulas_Click);
			// 
			// grpHipercube
			// 
			this.grpHipercube.Items.Add(this.btnHypercubesDefinition);
			resources.ApplyResources(this.grpHipercube, "grpHipercube");
			this.grpHipercube.Name = "grpHipercube";
			// 
			// btnHypercubesDefinition
			// 
			this.btnHypercubesDefinition.Image = global::ExcelXBRLGen.Properties.Resources.datacube;
			resources.ApplyResources(this.btnHypercubesDefinition, "btnHypercubesDefinition");
			this.btnHypercubesDefinition.Name = "btnHypercubesDefinition";
			this.btnHypercubesDefinition.ShowImage = true;
			this.btnHypercubesDefinition.Click += new System.EventHandler<Microsoft.Office.Tools.Ribbon.RibbonControlEventArgs>(this.btnHypercubesDefinition_Click);
			// 
			// grpParameters
			// 
			this.grpParameters.Items.Add(this.btnEntryPoint);
			this.grpParameters.Items.Add(this.btnExportParameters);
			resources.ApplyResources(this.grpParameters, "grpParameters");
			this.grpParameters.Name = "grpParameters";
			// 
			// btnEntryPoint
			// 
			resources.ApplyResources(this.btnEntryPoint, "btnEntryPoint");
			this.btnEntryPoint.Name = "btnEntryPoint";
			this.btnEntryPoint.ShowImage = true;
			this.btnEntryPoint.Click += new System.EventHandler<Microsoft.Office.Tools.Ribbon.RibbonControlEventArgs>(this.btnEntryPoint_Click);
			// 
			// btnExportParameters
			// 
			resources.ApplyResources(this.btnExportParameters, "btnExportParameters");
			this.btnExportParameters.Name = "btnExportParameters";
			this.btnExportParameters.ShowImage = true;
			this.btnExportParameters.Click += new System.EventHandler<Microsoft.Office.Tools.Ribbon.RibbonControlEventArgs>(this.btnExportParameters_Click);
			// 
			// XbrlGenRibbon
			// 
			this.Name = "XbrlGenRibbon";
			this.RibbonType = "Microsoft.Excel.Workbook";
			this.Tabs.Add(this.tabAddIns);
			this.Tabs.Add(this.tabXbrlGen);
			this.Load += new System.EventHandler<Microsoft.Office.Tools.Ribbon.RibbonUIEventArgs>(this.XBRLGenRibbon_Load);
			this.tabAddIns.ResumeLayout(false);
			this.tabAddIns.PerformLayout();
			this.tabXbrlGen.ResumeLayout(false);
			this.tabXbrlGen.PerformLayout();
			this.groupXbrlGen.ResumeLayout(false);
			this.groupXbrlGen.PerformLayout();
			this.grpDimensions.ResumeLayout(false);
			this.grpDimensions.PerformLayout();
			this.box1.ResumeLayout(false);
			this.box1.PerformLayout();
			this.grpRendering.ResumeLayout(false);
			this.grpRendering.PerformLayout();
			this.grmFormulas.ResumeLayout(false);
			this.grmFormulas.PerformLayout();
			this.grpHipercube.ResumeLayout(false);
			this.grpHipercube.PerformLayout();
			this.grpParameters.ResumeLayout(false);
			this.grpParameters.PerformLayout();
			this.ResumeLayout(false);

        }

        #endregion

        internal Microsoft.Office.Tools.Ribbon.RibbonTab tabAddIns;
        internal Microsoft.Office.Tools.Ribbon.RibbonTab tabXbrlGen;
        internal Microsoft.Office.Tools.Ribbon.RibbonGroup groupXbrlGen;
        internal Microsoft.Office.Tools.Ribbon.RibbonButton cmdShowTrees;
        internal Microsoft.Office.Tools.Ribbon.RibbonButton cmdGenerateXbrl;
        internal Microsoft.Office.Tools.Ribbon.RibbonButton cmdConfigureDomains;
        internal Microsoft.Office.Tools.Ribbon.RibbonButton cmdSave;
        internal Microsoft.Office.Tools.Ribbon.RibbonButton cmdLoad;
        internal Microsoft.Office.Tools.Ribbon.RibbonGroup grpDimensions;
        internal Microsoft.Office.Tools.Ribbon.RibbonButton cmdEditDomains;
        internal Microsoft.Office.Tools.Ribbon.RibbonGroup grpRendering;
        internal Microsoft.Office.Tools.Ribbon.RibbonButton cmdSaveAs;
        internal Microsoft.Office.Tools.Ribbon.RibbonBox box1;
        internal Microsoft.Office.Tools.Ribbon.RibbonDropDown cboDom;
        internal Microsoft.Office.Tools.Ribbon.RibbonButton cmdEditOneDomain;
        internal Microsoft.Office.Tools.Ribbon.RibbonGroup grmFormulas;
        internal Microsoft.Office.Tools.Ribbon.RibbonButton cmdShowFormulas;
        internal Microsoft.Office.Tools.Ribbon.RibbonButton cmdReviewValues;
        internal Microsoft.Office.Tools.Ribbon.RibbonGroup grpHipercube;
        internal Microsoft.Office.Tools.Ribbon.RibbonButton btnHypercubesDefinition;
        internal Microsoft.Office.Tools.Ribbon.RibbonGroup grpParameters;
        internal Microsoft.Office.Tools.Ribbon.RibbonButton btnEntryPoint;
        internal Microsoft.Office.Tools.Ribbon.RibbonButton btnExportParameters;
    }
}
