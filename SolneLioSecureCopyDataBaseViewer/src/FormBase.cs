/*
 * Base user control that gives derived option panels a shared logger, resource lookup, tooltip and
 * tracking of edits to the current job. The constructor builds the logger, resources and tooltip.
 * SetConfigurationManager must run before IndicateAChangeInTheJob, since that method reads the
 * configuration manager without a null check. SetConfigurationManager also hooks
 * ToolTipStatusChanged so the tooltip follows configuration changes, and Dispose unhooks it.
 */
using System;
using System.Reflection;
using System.Windows.Forms;
using System.Resources;

using SolneLio.SecureCopy.SCYCore;
using SolneLio.SecureCopy.Logging;
using SolneLio.SecureCopy.DAL;

namespace SolneLio.SecureCopy.DataBaseViewer
{
    public partial class FormBase : UserControl
    {
        #region Global Variables

        protected ConfigurationManager m_oConfigurationManager;
        protected SOLVLicenseManager m_oSOLVManager;
        protected LogManager m_oLogManager;
        protected ResourceManager m_oResourceManager;
        protected SolneLio.SecureCopy.SCYCore.ToolTip m_oToolTip;

        /// <summary>
        /// Starts false and becomes true through IndicateAChangeInTheJob.
        /// </summary>
        protected Boolean m_bChangesMade;

        #endregion Global Variables

        #region Constructor
        public FormBase()
        {
            m_oLogManager = new LogManager(Constants.sSCYCoreName);
            m_oResourceManager = new ResourceManager("SolneLio.SecureCopy.SCYOptionsFormBase.SCYOptionsFormBaseResources",
                Assembly.GetExecutingAssembly());
            m_oToolTip = new SolneLio.SecureCopy.SCYCore.ToolTip();
            m_bChangesMade = false;

            InitializeComponent();
        }
        #endregion Constructor

        #region Methods
        /// <summary>
        /// Method for storing the ConfigurationManager for access within and registering this
        /// dialog as an option form.
        /// </summary>
        /// <param name="oConfigManager">The ConfigurationManager.</param>
        protected void SetConfigurationManager(ConfigurationManager oConfigManager)
        {
            m_oConfigurationManager = oConfigManager;
            // Boolean.Parse accepts only "True" or "False" (case-insensitive) and throws on any
            // other text, null included.
            m_oToolTip.Active = Boolean.Parse(m_oConfigurationManager.ShowJobOptionsToolTips);
            m_oConfigurationManager.ShowToolTipsStatusChangedEvent +=
                new ConfigurationManager.ShowToolTipsChangedEventHandler(ToolTipStatusChanged);

        }

        /// <summary>
        /// Method for storing the SOLVLicenseManager instance.
        /// </summary>
        /// <param name="oSOLVManager">The SOLVLicenseManger instance.</param>
        protected void SetSOLVManager(SOLVLicenseManager oSOLVManager)
        {
            m_oSOLVManager = oSOLVManager;
        }

        /// <summary>
        /// This is a method for indicating user has marked a change in these job
        /// level dialogs.
        /// </summary>
        protected void IndicateAChangeInTheJob()
        {
            // The local flag is set even when no job is loaded; only an existing CurrentJob is
            // marked dirty.
            m_bChangesMade = true;
            if (m_oConfigurationManager.CurrentJob != null)
                m_oConfigurationManager.CurrentJob.setIsDirty(true);
        }
        #endregion Methods

        #region Events

        public void ToolTipStatusChanged(object sender, ShowToolTipsStatusEventArgs e)
        {
            Boolean bResult = false;
            // On null or unparsable text TryParse leaves bResult false, so tooltips are switched
            // off instead of raising an exception.
            Boolean.TryParse(e.sSHowToolTipsStatus, out bResult);
            m_oToolTip.Active = bResult;
        }
        #endregion Events
    }
}
