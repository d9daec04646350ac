/*
 * Owns the charts and render settings of a control, and the single device they are drawn on. The
 * constructor creates the settings, one chart and a device of the type the settings name, then
 * binds backpointers and data binding. It sizes the device to the outer control when that is a
 * Windows Forms Control. Refresh renders every chart onto that device and invalidates the control.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using Xceed.Chart.GraphicsCore;
using Xceed.Chart.Graphics2D;
using Xceed.Chart.Utilities;

namespace Xceed.Chart.Core
{
	/// <summary>
	/// The chart control: holds the charts, the render settings, the device and the data binding
	/// </summary>
	public class ChartControlBase : IRebindable, IRebindableParent
	{
		internal ChartCollection			m_Charts;
		internal Settings					m_Settings;
		[NonSerialized]
		internal GraphicsDeviceBase			m_ChartControlScene;
		[NonSerialized]
		internal object						m_OuterControl;
		[NonSerialized]
		internal DataBindingManager			m_DataBindingManager;
		[NonSerialized]
		protected IRebindableParent			m_Parent;

		public ChartControlBase(object outerControl)
		{
			m_OuterControl = outerControl;
			// Settings come first because RecreateDevice reads RenderDevice, and the device must
			// exist before InitDevice writes its size.
			m_Settings = new Settings();
			m_Charts = new ChartCollection();
			// The control starts with exactly one chart.
			m_Charts.Add(new Chart());

			RecreateDevice();
			UpdateBackpointers(this);
			m_Settings.SyncDeviceWithSettings();
			m_DataBindingManager = new DataBindingManager(this);

			if (m_OuterControl is Control)
				InitDevice((Control)m_OuterControl);
		}

		[Category("General")]
		[Description("Gives access to the charts of the control.")]
		public ChartCollection Charts
		{
			get { return m_Charts; }
		}

		[Category("General")]
		[Description("Gives access to the render settings of the control.")]
		public Settings Settings
		{
			get { return m_Settings; }
			set
			{
				m_Settings = value;
				m_Settings.UpdateBackpointers(this);
				m_Settings.ChangeRenderSurface(true);
			}
		}

		[Category("DataBinding")]
		[Description("Gives access to the data sources of the control.")]
		public DataBindingManager DataBindingManager
		{
			get { return m_DataBindingManager; }
		}

		/// <summary>
		/// Renders all charts with the device that RecreateDevice last created.
		/// </summary>
		public void Refresh()
		{
			foreach (Chart chart in m_Charts)
				chart.Render(m_ChartControlScene);

			if (m_OuterControl is Control)
				((Control)m_OuterControl).Invalidate();
		}

		internal void RecreateDevice()
		{
			// OpenGL gets a SceneGL; every other setting gets a SceneGDI.
			if (m_Settings.RenderDevice == RenderDevice.OpenGL)
				m_ChartControlScene = new SceneGL();
			else
				m_ChartControlScene = new SceneGDI();
		}

		internal void InitDevice(Control control)
		{
			// Called only when the outer control is a Control; otherwise the device keeps whatever
			// size it has.
			m_ChartControlScene.m_Size = control.ClientSize;
		}

		[EditorBrowsable(EditorBrowsableState.Never)]
		public virtual bool CanConvertTo(Type parentType)
		{
			// The control is the top of the parent chain: it converts only to its own types and
			// never asks m_Parent.
			return parentType.IsInstanceOfType(this);
		}

		[EditorBrowsable(EditorBrowsableState.Never)]
		public virtual object ConvertTo(Type parentType)
		{
			return parentType.IsInstanceOfType(this) ? this : null;
		}

		[EditorBrowsable(EditorBrowsableState.Never)]
		public virtual void ClearBackpointers()
		{
			m_Parent = null;
			new ReflectorReplicator().ClearBackpointers(this);
		}

		[EditorBrowsable(EditorBrowsableState.Never)]
		public virtual void CreateNonSerializedObjects()
		{
			new ReflectorReplicator().CreateNonSerializedObjects(this);
		}

		[EditorBrowsable(EditorBrowsableState.Never)]
		public virtual IRebindableParent GetParent()
		{
			return m_Parent;
		}

		[EditorBrowsable(EditorBrowsableState.Never)]
		public virtual void SetParent(IRebindableParent parent)
		{
			m_Parent = parent;
		}

		[EditorBrowsable(EditorBrowsableState.Never)]
		public virtual void UpdateBackpointers(IRebindableParent parent)
		{
			m_Parent = parent;
			new ReflectorReplicator().UpdateBackpointers(this, this);
		}
	}
}
