/*
 * Shows a modal, full-screen picker that lets the user choose one item from a tree of ITreeItem<T>
 * and returns its Value. The caller sets Title, TreeItems, an optional InputValidator and a
 * preselected item, then calls ShowView, which builds the root level, preselects a matching node
 * and blocks in ShowDialog. Children whose lists are not yet filled get a placeholder node and are
 * loaded when their parent is first expanded. After the dialog closes, InputResult tells whether a
 * choice was confirmed and SelectedItem holds it.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using ObmeMex.Domain.Abstract;
using ObmeMex.Helpers;
using log4net;
using ObmeMex.Domain;
using ObmeMex.Ui.Logic;
using ObmeMex.Initialization;
using ObmeMex.Ui.Logic.Abstract;
using ObmeMex.Ui.Logic.Views;


namespace ObmeMex.Views.MessageForms
{
    public class FormSelectTree<T> : Form, IDialogSelectTreeView<T>
    {
        #region Private fields and constants

        private const string DummyNode = "dummynode";
        private readonly ILog _log;
        /// <summary>
        /// Used as a set of every item added to the tree since the last SetTree, so a repeated item
        /// or a cycle is detected instead of recursing forever; the values are always null.
        /// </summary>
        private readonly IDictionary<ITreeItem<T>, object> _checkDictionary;
        private ITreeItem<T> _selectedItem;

        private IContainer components;
        private Label TitleLabel;
        private ButtonImg BackButton;
        private ButtonImg NextButton;
        private TreeView SelectTreeView;
        private TextBox ValidateItemTextbox;

        #endregion

        #region Constructors

        /// <summary>
        /// Controls must exist before events, images and fonts are applied to them, so
        /// InitializeComponent runs first.
        /// </summary>
        public FormSelectTree()
        {
            _log = LogManager.GetLogger(typeof(FormSelectTree<T>));
            InitializeComponent();
            _checkDictionary = new Dictionary<ITreeItem<T>, object>();
            BindEvents();
            SetImages();
            SetFontSize();
        }

        #endregion
        #region Public propertie

        #region Visual States

        public string Title
        {
            get { return TitleLabel.Text; }
            set { TitleLabel.Text = value; }
        }

        /// <summary>
        /// Only items whose Parent is null are taken as roots; deeper items are reached through
        /// their parents' Childs.
        /// </summary>
        public IEnumerable<ITreeItem<T>> TreeItems { get; set; }

        /// <summary>
        /// Receives the selected item, or null when nothing is selected, and returns an error
        /// message; a null or empty result lets the choice through.
        /// </summary>
        public Func<ITreeItem<T>, string> InputValidator { get; set; }

        #endregion
        #region Result

        public T SelectedItem { get; private set; }

        public bool InputResult { get; private set; }

        #endregion

        #endregion

        #region Public methods

        public void SetSelectedItem(ITreeItem<T> selectedItem)
        {
            _selectedItem = selectedItem;
        }

        public void ShowView()
        {
            FormParams.Adjust(this);
            SetTree();
            // Only top-level nodes are searched, so an item nested under a root is not
            // preselected; the match is by reference, not equality.
            var node = SelectTreeView.Nodes.Cast<TreeNode>().Where(obj => !ReferenceEquals(obj.Tag as ITreeItem<T>, null)).Where(obj => ReferenceEquals(obj.Tag as ITreeItem<T>, _selectedItem)).FirstOrDefault();
            if (!ReferenceEquals(node, null)) SelectTreeView.SelectedNode = node;
            ShowDialog();
        }

        #endregion

        #region Protected methods

        protected override void Dispose(bool disposing)
        {
            if (disposing && !ReferenceEquals(components, null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #endregion

        #region Private methods

        private void InitializeComponent()
        {
            TitleLabel = new Label();
            BackButton = new ButtonImg();
            NextButton = new ButtonImg();
            SelectTreeView = new TreeView();
            ValidateItemTextbox = new TextBox();
            SuspendLayout();

            TitleLabel.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            TitleLabel.Font = new Font("Tahoma", 14F, FontStyle.Regular);
            TitleLabel.Location = new Point(3, 7);
            TitleLabel.Name = "TitleLabel";
            TitleLabel.Size = new Size(634, 34);
            TitleLabel.Text = "...";

            BackButton.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            BackButton.ButtonTextTop = "Назад";
            BackButton.Font = new Font("Tahoma", 14F, FontStyle.Regular);
            BackButton.Location = new Point(3, 439);
            BackButton.Name = "BackButton";
            BackButton.Size = new Size(110, 38);
            BackButton.TabIndex = 4;
            BackButton.TextColorDefault = Color.Empty;

            NextButton.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            NextButton.ButtonTextTop = "Выбрать";
            NextButton.Font = new Font("Tahoma", 14F, FontStyle.Regular);
            NextButton.Location = new Point(527, 439);
            NextButton.Name = "NextButton";
            NextButton.Size = new Size(110, 38);
            NextButton.TabIndex = 5;
            NextButton.TextColorDefault = Color.Empty;

            SelectTreeView.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            SelectTreeView.Font = new Font("Tahoma", 12F, FontStyle.Regular);
            SelectTreeView.Location = new Point(3, 44);
            SelectTreeView.Name = "SelectTreeView";
            SelectTreeView.Size = new Size(634, 314);
            SelectTreeView.TabIndex = 6;

            ValidateItemTextbox.Anchor = AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            ValidateItemTextbox.BackColor = Color.White;
            ValidateItemTextbox.BorderStyle = BorderStyle.None;
            ValidateItemTextbox.Font = new Font("Tahoma", 12F, FontStyle.Regular);
            ValidateItemTextbox.ForeColor = Color.Red;
            ValidateItemTextbox.Location = new Point(3, 364);
            ValidateItemTextbox.Multiline = true;
            ValidateItemTextbox.Name = "ValidateItemTextbox";
            ValidateItemTextbox.ReadOnly = true;
            ValidateItemTextbox.ScrollBars = ScrollBars.Both;
            ValidateItemTextbox.Size = new Size(634, 69);
            ValidateItemTextbox.TabIndex = 9;
            ValidateItemTextbox.Text = "...";
            ValidateItemTextbox.Visible = false;

            AutoScaleMode = AutoScaleMode.Inherit;
            AutoScroll = true;
            ClientSize = new Size(640, 480);
            ControlBox = false;
            Controls.Add(TitleLabel);
            Controls.Add(SelectTreeView);
            Controls.Add(ValidateItemTextbox);
            Controls.Add(BackButton);
            Controls.Add(NextButton);
            FormBorderStyle = FormBorderStyle.None;
            MinimizeBox = false;
            Name = "FormSelectTree";
            WindowState = FormWindowState.Maximized;
            ResumeLayout(false);
        }

        private void SetImages()
        {
            BackButton.SetBigImages();
            NextButton.SetBigImages();
        }

        private void SetTree()
        {
            SelectTreeView.BeginUpdate();
            try
            {
                SelectTreeView.Nodes.Clear();
                // Clearing the set here lets the same items be shown again on a later ShowView.
                _checkDictionary.Clear();
                if (!ReferenceEquals(TreeItems, null))
                {
                    foreach (var item in TreeItems.Where(obj => ReferenceEquals(obj.Parent, null)))
                    {
                        // An InvalidOperationException from a repeated item is not caught here and
                        // leaves through ShowView.
                        AddNode(null, item);
                    }
                }
            }
            finally
            {
                SelectTreeView.EndUpdate();
            }
        }

        private void AddNode(TreeNode parent, ITreeItem<T> item)
        {
            if (_checkDictionary.ContainsKey(item)) throw new InvalidOperationException("Предложенное дерево содержит либо циклические ссылки, либо некотрые элементы встречаются в нём более одного раза.");
            _checkDictionary.Add(item, null);
            var node = ReferenceEquals(parent, null) ? SelectTreeView.Nodes.Add(item.Text) : parent.Nodes.Add(item.Text);
            node.Tag = item;
            // An unfilled item with children gets one placeholder so the expand sign appears
            // without loading its children; a filled item is expanded recursively right away.
            if (!item.ChildsFilled)
            {
                if (item.ChildCount > 0L)
                {
                    AddDummyNode(node);
                }
            }
            else
            {
                if (item.ChildCount > 0L)
                {
                    foreach (var child in item.Childs)
                    {
                        AddNode(node, (ITreeItem<T>) child);
                    }
                }
            }
        }

        private void AddDummyNode(TreeNode parent)
        {
            // The null Tag is what marks a placeholder; real nodes carry their item in Tag.
            parent.Nodes.Add(DummyNode).Tag = null;
        }

        private void BindEvents()
        {
            BackButton.Click += (s, e) =>
            {
                InputResult = false;
                Close();
            };

            NextButton.Click += (s, e) =>
            {
                var selectedNode = SelectTreeView.SelectedNode;
                if (!ReferenceEquals(InputValidator, null))
                {
                    try
                    {
                        // A non-empty message keeps the dialog open and shows the text; a
                        // validator that throws is logged and reported, and the dialog also stays
                        // open.
                        var errorMessage = InputValidator(ReferenceEquals(selectedNode, null) ? null : selectedNode.Tag as ITreeItem<T>);
                        if (!string.IsNullOrEmpty(errorMessage))
                        {
                            ValidateItemTextbox.Text = errorMessage;
                            ValidateItemTextbox.Visible = true;
                            return;
                        }
                    }
                    catch (Exception ex)
                    {
                        _log.Error("Ошибка обработки валидатора.", ex);
                        ContainerKernel.GetContainer<IRunMobileContainer>().ResolveDialogPresenter(null).ShowErrorMessage("Ошибка обработки валидатора.", ex);
                        return;
                    }
                }
                var item = ReferenceEquals(selectedNode, null) ? null : selectedNode.Tag as ITreeItem<T>;
                // With no selection, or a node whose Tag is not an item, the result is default(T)
                // but InputResult is still true.
                SelectedItem = !ReferenceEquals(item, null) ? item.Value : default(T);
                InputResult = true;
                Close();
            };

            // Expanding a node replaces its placeholder before the children are drawn.
            SelectTreeView.BeforeExpand += (s, e) => ReplaceDymmyNodes(e.Node);
        }



        private void SetFontSize()
        {
            var settings = ContainerKernel.GetContainer<IUiLogicContainer>().ResolveSettingsFactory().Create();
            TitleLabel.SetFont(settings.TitleFontSize);
            BackButton.SetFont(settings.TitleFontSize);
            NextButton.SetFont(settings.TitleFontSize);
            SelectTreeView.SetFont(settings.RegularFontSize);
            ValidateItemTextbox.SetFont(settings.SmallFontSize);
        }
        private void ReplaceDymmyNodes(TreeNode parent)
        {
            // Acts only when the first child has a null Tag, so a node whose children are already
            // real is left as is on later expansions.
            if (!ReferenceEquals(parent, null) && parent.Nodes.Count > 0 && ReferenceEquals(parent.Nodes[0].Tag, null))
            {
                using (new WaitCursor())
                {
                    SelectTreeView.BeginUpdate();
                    try
                    {
                        parent.Nodes.Clear();
                        // Children are loaded only when the Tag is a TreeItem<T>; otherwise the
                        // placeholder is removed and the node stays empty.
                        var item = parent.Tag as TreeItem<T>;
                        if (!ReferenceEquals(item, null))
                        {
                            if (!item.ChildsFilled)
                            {
                                item.FillChilds();
                            }
                            foreach (var child in item.Childs)
                            {
                                // The check set is not cleared here, so lazily loaded children are
                                // checked against every item already shown.
                                AddNode(parent, (ITreeItem<T>) child);
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        // On any failure, including a repeated item, the partly added children are
                        // removed and the error is only logged, leaving the node empty.
                        parent.Nodes.Clear();
                        _log.Error("Ошибка обновления списка подчинённых нод.", ex);
                    }
                    finally
                    {
                        SelectTreeView.EndUpdate();
                    }
                }
            }
        }
        #endregion
    }
}
