/*
 * Lets a derived dialog change a collection without touching it until the caller accepts. On load
 * it builds an empty collection through CreateCollection and fills it with clones of the
 * ICloneable items of m_CollectionIn; other items are shared, not copied. It then shows the items
 * in a list beside a property grid, and selecting a list entry puts that item in the grid. The add
 * and delete buttons change only m_CollectionOut and then rebuild the list. Callers set
 * m_CollectionIn before the form loads and read m_CollectionOut after checking the dialog result,
 * since OK and Cancel both leave it filled.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Xceed.Chart.Utilities
{
	/// <summary>
	/// The base of the collection editor dialogs: edits a copy of a collection
	/// </summary>
	public abstract class CollectionForm : Form
	{
		/// <summary>
		/// Must be set, and not null, before the form loads, because OnLoad enumerates it.
		/// </summary>
		public TypedArrayList			m_CollectionIn;
		public TypedArrayList			m_CollectionOut;
		/// <summary>
		/// These three fields are read only in OnLoad, so a derived constructor must set them
		/// before the form loads.
		/// </summary>
		protected bool					m_bHasToolbar = true;
		protected string				m_sAddButtonTooltip = "Add";
		protected string				m_sDeleteButtonTooltip = "Delete";
		internal ListView				m_ListView = new ListView();
		internal PropertyGrid			m_PropertyGrid = new PropertyGrid();
		internal ToolStripButton		m_AddButton = new ToolStripButton("Add");
		internal ToolStripButton		m_DeleteButton = new ToolStripButton("Delete");
		internal Button					m_OkButton = new Button();
		internal Button					m_CancelButton = new Button();
		private ImageList				m_ImageList = new ImageList();
		/// <summary>
		/// Every one of the image list's slots holds this one blank bitmap, so indices 0 to 27 from
		/// GetImageIndex are valid.
		/// </summary>
		private Bitmap					m_BlankImage = new Bitmap(16, 16);

		public CollectionForm(string sTitle, bool bTopLevel)
		{
			Text = sTitle;
			TopLevel = bTopLevel;
		}

		/// <summary>
		/// The result must be a TypedArrayList or a subclass of it, because OnLoad casts it.
		/// </summary>
		protected abstract object CreateCollection();

		protected virtual int GetImageIndex(object obj, int index)
		{
			return 0;
		}

		/// <summary>
		/// Called for every item on each list rebuild; the default throws on a null item.
		/// </summary>
		protected virtual string GetObjectName(object obj, int index)
		{
			return obj.ToString();
		}

		protected virtual int GetCustomButtonCount()
		{
			return 0;
		}

		/// <summary>
		/// Returning null adds nothing and leaves the list unchanged.
		/// </summary>
		protected virtual object OnAddButtonClicked()
		{
			return null;
		}

		protected override void Dispose(bool bDisposing)
		{
			base.Dispose(bDisposing);
			if (bDisposing)
			{
				m_ImageList.Dispose();
				m_BlankImage.Dispose();
			}
		}

		protected override void OnLoad(EventArgs e)
		{
			m_CollectionOut = (TypedArrayList)CreateCollection();

			foreach (object item in m_CollectionIn)
				m_CollectionOut.Add(item is ICloneable ? ((ICloneable)item).Clone() : item);

			// Adds 28 copies of the blank image.
			for (int i = 0; i < 28; i++)
				m_ImageList.Images.Add(m_BlankImage);

			m_ListView.Dock = DockStyle.Left;
			m_ListView.View = View.List;
			m_ListView.MultiSelect = false;
			m_ListView.HideSelection = false;
			m_ListView.SmallImageList = m_ImageList;
			m_ListView.SelectedIndexChanged += new EventHandler(OnSelectedIndexChanged);
			m_PropertyGrid.Dock = DockStyle.Fill;

			Panel buttonPanel = new Panel();
			buttonPanel.Dock = DockStyle.Bottom;
			buttonPanel.Height = 32;
			m_OkButton.Text = "OK";
			m_OkButton.DialogResult = DialogResult.OK;
			m_OkButton.Dock = DockStyle.Right;
			m_CancelButton.Text = "Cancel";
			m_CancelButton.DialogResult = DialogResult.Cancel;
			m_CancelButton.Dock = DockStyle.Right;
			buttonPanel.Controls.Add(m_OkButton);
			buttonPanel.Controls.Add(m_CancelButton);
			AcceptButton = m_OkButton;
			CancelButton = m_CancelButton;

			Controls.Add(m_PropertyGrid);
			Controls.Add(m_ListView);
			Controls.Add(buttonPanel);

			if (m_bHasToolbar)
			{
				ToolStrip toolbar = new ToolStrip();
				m_AddButton.ToolTipText = m_sAddButtonTooltip;
				m_AddButton.Click += new EventHandler(OnAddClick);
				m_DeleteButton.ToolTipText = m_sDeleteButtonTooltip;
				m_DeleteButton.Click += new EventHandler(OnDeleteClick);
				toolbar.Items.Add(m_AddButton);
				toolbar.Items.Add(m_DeleteButton);
				Controls.Add(toolbar);
			}

			// Selects the first item when there is one, which also puts it in the property grid.
			// This runs before base.OnLoad, so Load handlers see a filled list.
			FillListView(0);
			base.OnLoad(e);
		}

		private void FillListView(int nSelected)
		{
			m_ListView.Items.Clear();

			for (int i = 0; i < m_CollectionOut.Count; i++)
				m_ListView.Items.Add(GetObjectName(m_CollectionOut[i], i), GetImageIndex(m_CollectionOut[i], i));

			// Out-of-range indices, such as 0 for an empty collection or -1, select nothing.
			if (nSelected >= 0 && nSelected < m_ListView.Items.Count)
				m_ListView.Items[nSelected].Selected = true;

			// Called directly so that the grid always follows the rebuilt selection and is cleared
			// when nothing is selected.
			OnSelectedIndexChanged(this, EventArgs.Empty);
		}

		private void OnSelectedIndexChanged(object sender, EventArgs e)
		{
			if (m_ListView.SelectedIndices.Count == 1)
				m_PropertyGrid.SelectedObject = m_CollectionOut[m_ListView.SelectedIndices[0]];
			else
				m_PropertyGrid.SelectedObject = null;
		}

		private void OnAddClick(object sender, EventArgs e)
		{
			object item = OnAddButtonClicked();

			if (item != null)
			{
				m_CollectionOut.Add(item);
				// Selects the new last item.
				FillListView(m_CollectionOut.Count - 1);
			}
		}

		private void OnDeleteClick(object sender, EventArgs e)
		{
			if (m_ListView.SelectedIndices.Count != 1)
				return;

			int nIndex = m_ListView.SelectedIndices[0];
			m_CollectionOut.RemoveAt(nIndex);
			// Deleting the last of 3 items leaves 2, and Min(2, 1) selects the new last item.
			// Deleting the only item gives Min(0, -1) = -1, which selects nothing.
			FillListView(Math.Min(nIndex, m_CollectionOut.Count - 1));
		}
	}
}
