using System;
using System.Windows;
using JALVIREX.Administration.SettingsConsole.Models;
using JALVIREX.Administration.SettingsConsole.Properties;
using JALVIREX.Common.Utils;
using JALVIREX.PresentationFramework;
using Autodesk.PresentationCore.ComponentModel;

namespace JALVIREX.Administration.SettingsConsole.ViewModels
{
    /// <summary>
    ///     View Model implementation of AboutBox.
    /// </summary>
    internal class AboutBoxViewModel : ViewModelBase
    {
        #region Class Members

        private AboutBoxInfo m_aboutBoxInfo;


        #endregion //Class Members

        #region Ctors

        /// <summary>
        /// Initializes a new instance of the <see cref="AboutBoxViewModel"/> class.
        /// </summary>
        /// <param name="info"> The about box information. </param>
        public AboutBoxViewModel(AboutBoxInfo info)
        {
            // A null info is rejected here because every visibility property below reads
            // AboutBoxInfo without a null check.
            if (info == null)
            {
                throw new ArgumentNullException("info");
            }

            // Commands are created before AboutBoxInfo is assigned, so they exist by the time the
            // property change notification reaches the view.
            LicenseAgreementCommand = new RelayCommand(OnLicenseAgreementCommand,
                CanLicenseAgreementCommand);
            CreditsCommand = new RelayCommand(OnCreditsCommand);

            // Set About Box data
            AboutBoxInfo = info;
        }

        #endregion //Ctors

        #region Properties

        /// <summary>
        /// Launches the license agreement via the default web browser.
        /// </summary>
        public System.Windows.Input.ICommand LicenseAgreementCommand { get; set; }

        /// <summary>
        /// Launches the Credits via the default web browser.
        /// </summary>
        public System.Windows.Input.ICommand CreditsCommand { get; set; }

        /// <summary>
        /// Gets the about box information.
        /// </summary>
        /// <value> The about box information. </value>
        public AboutBoxInfo AboutBoxInfo
        {
            get { return m_aboutBoxInfo; }
            set
            {
                m_aboutBoxInfo = value;
                FirePropertyChanged("AboutBoxInfo");
            }
        }

        /// <summary>
        /// Gets a value indicating whether this Is Branding Image Visible.
        /// </summary>
        /// <value> <c>true</c> if this Is Branding Image Visible; otherwise, <c>false</c> . </value>
        public Boolean IsBrandingImageVisible
        {
            // The branding image is shown only when a logo is supplied; no placeholder is drawn
            // otherwise.
            get { return AboutBoxInfo.BrandingLogo != null; }
        }

        /// <summary>
        /// Gets a value indicating whether this instance Is Build Number Visible.
        /// </summary>
        /// <value>
        /// <c>true</c> if this instance Is Build Number Visible; otherwise, <c>false</c>.
        /// </value>
        public Boolean IsBuildNumberVisible
        {
            // Empty or whitespace build numbers hide the label rather than showing a blank line.
            get { return !String.IsNullOrWhiteSpace(AboutBoxInfo.BuildNumber); }
        }

        /// <summary>
        /// Gets a value indicating whether this instance Is Credits Button Visible.
        /// </summary>
        /// <value> <c>true</c> if this instance Is Credits Button Visible; otherwise, <c>false</c> . </value>
        public Boolean IsCreditsButtonVisible
        {
            // The credits button exists only when there is a target for the credits command to
            // open.
            get { return !String.IsNullOrWhiteSpace(AboutBoxInfo.Credits); }
        }

        /// <summary>
        /// Gets a value indicating whether this instance Is License Button Visible.
        /// </summary>
        /// <value> <c>true</c> if this instance Is License Button Visible; otherwise, <c>false</c> . </value>
        public Boolean IsLicenseButtonVisible
        {
            // The license button follows LegalNotice, the same value OnLicenseAgreementCommand
            // passes to ProcessExtension.ProcessStart.
            get { return !String.IsNullOrWhiteSpace(AboutBoxInfo.LegalNotice); }
        }

        #endregion //Properties

        #region Methods

        #region Commands

        /// <summary>
        ///  Determines whether this instance [can license agreement command] the specified param.
        /// </summary>
        /// <param name="param"> The param. </param>
        /// <returns> <c>true</c> if this instance [can license agreement command] the specified param; otherwise, <c>false</c> . </returns>
        private Boolean CanLicenseAgreementCommand(object param)
        {
            // Always enabled; visibility is controlled separately through IsLicenseButtonVisible.
            return true;
        }

        /// <summary>
        /// Launches the user agreement via the default web browser.
        /// </summary>
        private void OnLicenseAgreementCommand(object param)
        {
            // A failure to start the external process is reported instead of escaping the command
            // handler.
            try
            {
                ProcessExtension.ProcessStart(AboutBoxInfo.LegalNotice);
            }
            catch (Exception ex)
            {
                HandleException(ex);
            }
        }

        /// <summary>
        /// Handles the view credits command.
        /// </summary>
        private void OnCreditsCommand(object param)
        {
            try
            {
                ProcessExtension.ProcessStart(AboutBoxInfo.Credits);
            }
            catch (Exception ex)
            {
                HandleException(ex);
            }
        }

        #endregion //Commands

        #endregion //Methods       
    }
}
