using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace MeldaBex.Revit.Extentions.Common.Controls.SortMark.HellperClasses
{
    /// <summary>One entry of a MyListBoxCollector: the text shown and the object it stands for.</summary>
    public class MyListBoxItem
    {
        public MyListBoxItem(string text, object tag)
        {
            Text = text;
            Tag = tag;
        }

        public string Text { get; }
        public object Tag { get; }

        public override string ToString()
        {
            return Text;
        }
    }

    public class MyListBoxItems : List<MyListBoxItem>
    {
    }

    /// <summary>
    /// Two lists: the items available and the items selected, in order. Add and Remove move the
    /// chosen items between them and raise ItemsChanged; Move up and Move down reorder the selected
    /// items and raise ItemsOrderChanged. Setting AllItems or SelectedItems raises nothing. Below
    /// the lists a tolerance field can be shown.
    /// </summary>
    public class MyListBoxCollector : UserControl
    {
        public delegate void ItemsChangedEventHandler();
        public event ItemsChangedEventHandler ItemsChanged;
        public delegate void ItemsOrderChangedEventHandler();
        public event ItemsOrderChangedEventHandler ItemsOrderChanged;

        protected internal Label LabelAvailableItems;
        protected internal Label LabelSelectedItems;
        protected internal Button ButtonAdd;
        protected internal Button ButtonRemove;
        protected internal Button ButtonMoveUp;
        protected internal Button ButtonMoveDown;
        protected internal ListBox ListBoxAvailableItems;
        protected internal ListBox ListBoxSelectedItems;
        protected internal Label LabelToleration;
        protected internal TextBox TextBoxToleration;

        private MyListBoxItems _allItems = new MyListBoxItems();
        private MyListBoxItems _selectedItems = new MyListBoxItems();
        private bool _settingToleration;

        public MyListBoxCollector()
        {
            InitializeListBoxes();
        }

        /// <summary>Every item that can be chosen; those selected are not listed as available.</summary>
        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public MyListBoxItems AllItems
        {
            get { return _allItems; }
            set
            {
                _allItems = value ?? new MyListBoxItems();
                FillLists();
            }
        }

        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public MyListBoxItems SelectedItems
        {
            get { return _selectedItems; }
            set
            {
                _selectedItems = value ?? new MyListBoxItems();
                FillLists();
            }
        }

        /// <summary>The available items are listed in alphabetical order.</summary>
        public bool Sorted
        {
            get { return ListBoxAvailableItems.Sorted; }
            set { ListBoxAvailableItems.Sorted = value; }
        }

        /// <summary>Shows the tolerance field.</summary>
        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public bool TolerationVisible
        {
            get { return TextBoxToleration.Visible; }
            set { TextBoxToleration.Visible = LabelToleration.Visible = value; }
        }

        /// <summary>Setting the text does not call TolerationChanged.</summary>
        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public string TolerationText
        {
            get { return TextBoxToleration.Text; }
            set
            {
                _settingToleration = true;
                TextBoxToleration.Text = value;
                _settingToleration = false;
            }
        }

        /// <summary>Called with the text the user typed into the tolerance field.</summary>
        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public Action<string> TolerationChanged { get; set; }

        private void FillLists()
        {
            ListBoxAvailableItems.Items.Clear();
            ListBoxAvailableItems.Items.AddRange(_allItems.Where(x => !_selectedItems.Any(s => Equals(s.Tag, x.Tag))).ToArray());
            ListBoxSelectedItems.Items.Clear();
            ListBoxSelectedItems.Items.AddRange(_selectedItems.ToArray());
        }

        private void ButtonAdd_Click(object sender, EventArgs e)
        {
            var chosen = ListBoxAvailableItems.SelectedItems.Cast<MyListBoxItem>().ToList();
            if (chosen.Count == 0) return;
            _selectedItems.AddRange(chosen);
            FillLists();
            ItemsChanged?.Invoke();
        }

        private void ButtonRemove_Click(object sender, EventArgs e)
        {
            var chosen = ListBoxSelectedItems.SelectedItems.Cast<MyListBoxItem>().ToList();
            if (chosen.Count == 0) return;
            _selectedItems.RemoveAll(x => chosen.Contains(x));
            FillLists();
            ItemsChanged?.Invoke();
        }

        private void Move(int step)
        {
            int index = ListBoxSelectedItems.SelectedIndex;
            if (index < 0 || index + step < 0 || index + step >= _selectedItems.Count) return;
            MyListBoxItem item = _selectedItems[index];
            _selectedItems.RemoveAt(index);
            _selectedItems.Insert(index + step, item);
            FillLists();
            ListBoxSelectedItems.SelectedIndex = index + step;
            ItemsOrderChanged?.Invoke();
        }

        private void InitializeListBoxes()
        {
            LabelAvailableItems = new Label { Text = "Available", AutoSize = true };
            LabelSelectedItems = new Label { Text = "Selected", AutoSize = true };
            ListBoxAvailableItems = new ListBox { Dock = DockStyle.Fill, SelectionMode = SelectionMode.MultiExtended, IntegralHeight = false };
            ListBoxSelectedItems = new ListBox { Dock = DockStyle.Fill, SelectionMode = SelectionMode.MultiExtended, IntegralHeight = false };
            ButtonAdd = new Button { Text = "Add >", Width = 90 };
            ButtonRemove = new Button { Text = "< Remove", Width = 90 };
            ButtonMoveUp = new Button { Text = "Move up", Width = 90 };
            ButtonMoveDown = new Button { Text = "Move down", Width = 90 };
            LabelToleration = new Label { Text = Ac.Mui.Localization.GetString("MyListBoxCollector_LabelToleration", "Sort tolerance:"), AutoSize = true, Visible = false, Anchor = AnchorStyles.Left };
            TextBoxToleration = new TextBox { Width = 80, Visible = false };

            ButtonAdd.Click += ButtonAdd_Click;
            ButtonRemove.Click += ButtonRemove_Click;
            ButtonMoveUp.Click += (s, e) => Move(-1);
            ButtonMoveDown.Click += (s, e) => Move(1);
            ListBoxAvailableItems.DoubleClick += ButtonAdd_Click;
            ListBoxSelectedItems.DoubleClick += ButtonRemove_Click;
            TextBoxToleration.TextChanged += (s, e) =>
            {
                if (!_settingToleration) TolerationChanged?.Invoke(TextBoxToleration.Text);
            };

            var buttons = new FlowLayoutPanel { FlowDirection = FlowDirection.TopDown, AutoSize = true, Anchor = AnchorStyles.None };
            buttons.Controls.AddRange(new Control[] { ButtonAdd, ButtonRemove, ButtonMoveUp, ButtonMoveDown });
            var toleration = new FlowLayoutPanel { AutoSize = true };
            toleration.Controls.AddRange(new Control[] { LabelToleration, TextBoxToleration });

            var layout = new TableLayoutPanel { Dock = DockStyle.Fill, ColumnCount = 3, RowCount = 3 };
            layout.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 50F));
            layout.ColumnStyles.Add(new ColumnStyle(SizeType.AutoSize));
            layout.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 50F));
            layout.RowStyles.Add(new RowStyle(SizeType.AutoSize));
            layout.RowStyles.Add(new RowStyle(SizeType.Percent, 100F));
            layout.RowStyles.Add(new RowStyle(SizeType.AutoSize));
            layout.Controls.Add(LabelAvailableItems, 0, 0);
            layout.Controls.Add(LabelSelectedItems, 2, 0);
            layout.Controls.Add(ListBoxAvailableItems, 0, 1);
            layout.Controls.Add(buttons, 1, 1);
            layout.Controls.Add(ListBoxSelectedItems, 2, 1);
            layout.Controls.Add(toleration, 2, 2);

            Controls.Add(layout);
            Size = new Size(500, 250);
        }
    }
}
