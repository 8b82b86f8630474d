/*
 * A list-box collector control for SMParameters that keeps the base control's items and a
 * parameter collection in step in both directions. Assigning AllParameters or SelectedParameters
 * converts the collection into list items for the base control. When the base control raises
 * ItemsChanged or ItemsOrderChanged, the selected items are copied back into the same
 * SelectedParameters object, and then ParametersChanged or ParametersOrderChanged is raised. The
 * constructor sets localized captions on the labels and buttons.
 */
using MeldaBex.Revit.Extentions.Common.Controls.SortMark.Config;
using MeldaBex.Revit.Extentions.Common.Controls.SortMark.HellperClasses;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace MeldaBex.Revit.Extentions.Common.Controls.SortMark.Controls
{
    public class SMParameterCollector : MyListBoxCollector
    {
        public bool HaveToleration;
        public delegate void ParametersChangedEventHandler(); public event ParametersChangedEventHandler ParametersChanged;
        public delegate void ParametersOrderChangedEventHandler(); public event ParametersOrderChangedEventHandler ParametersOrderChanged;
        
        #region Parameters
        private SMParameters _allParams;
        private SMParameters _selectedParams;

        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public SMParameters AllParameters
        {
            get { return _allParams; }
            set
            {
                _allParams = value;
                // Each assignment rebuilds the base control's full item list from the given
                // parameters.
                AllItems = _allParams.ToMyListBoxItems();
            }
        }

        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public SMParameters SelectedParameters
        {
            get { return _selectedParams; }
            set
            {
                _selectedParams = value;
                SelectedItems = _selectedParams.ToMyListBoxItems();
            }
        }
        #endregion

        #region EventHandlers
        private void SMParameterCollector_Load(object sender, System.EventArgs e)
        {
            SetMultiLanguage();
        }

        private void ListBoxCollectorItemsChanged()
        {
            // Refills the existing collection rather than replacing it, so code holding the
            // SelectedParameters object sees the new selection. SelectedParameters must have been
            // assigned first, otherwise _selectedParams is null here.
            _selectedParams.Clear();
            _selectedParams.AddRange(new SMParameters(SelectedItems));

            // The event is raised only after the collection is updated, so subscribers read the
            // current selection.
            if (ParametersChanged != null)
            {
                ParametersChanged();
            }
        }

        private void ListBoxCollectorItemsOrderChanged()
        {
            // Rebuilding from SelectedItems carries the new item order into the parameter
            // collection before subscribers are told.
            _selectedParams.Clear();
            _selectedParams.AddRange(new SMParameters(SelectedItems));

            if (ParametersOrderChanged != null)
            {
                ParametersOrderChanged();
            }
        }
        #endregion

        #region Functions
        /// <summary>
        /// Each caption is looked up through Ac.Mui.Localization by a key made of the control name
        /// and the part name.
        /// </summary>
        private void SetMultiLanguage()
        {
            LabelAvailableItems.Text = Ac.Mui.Localization.GetString("SMParameterCollector_LabelAvailableItems");
            LabelSelectedItems.Text = Ac.Mui.Localization.GetString("SMParameterCollector_LabelSelectedItems");
            ButtonAdd.Text = Ac.Mui.Localization.GetString("SMParameterCollector_ButtonAdd");
            ButtonRemove.Text = Ac.Mui.Localization.GetString("SMParameterCollector_ButtonRemove");
            ButtonMoveUp.Text = Ac.Mui.Localization.GetString("SMParameterCollector_ButtonMoveUp");
            ButtonMoveDown.Text = Ac.Mui.Localization.GetString("SMParameterCollector_ButtonMoveDown");
        }
        #endregion

        #region Constructor
        public SMParameterCollector()
        {
            InitializeComponent();
            if (!DesignMode) SetMultiLanguage();
        }
        #endregion

        #region Non-designer code
        private void InitializeComponent()
        {
            this.SuspendLayout();
            // 
            // SMParameterCollector
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.Name = "SMParameterCollector";

            this.ItemsChanged += new ItemsChangedEventHandler(ListBoxCollectorItemsChanged);
            this.ItemsOrderChanged += new ItemsOrderChangedEventHandler(ListBoxCollectorItemsOrderChanged);

            this.ResumeLayout(false);
        }
        #endregion
    }
}
