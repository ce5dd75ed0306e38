/*
 * Binding model for one cloud attribute row: it holds the candidate source attributes and the
 * selected one. Change notifications are raised only for the selection.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Collections.ObjectModel;

namespace Calranex.GarvaZo.Identity.DirSync.CloudConnectorControls
{
	public class UserAttributeEntry : System.ComponentModel.INotifyPropertyChanged
	{
		private string _cloudAttribute;
		/// <summary>
		/// -1 means nothing is selected. LocalAttribute indexes LocalSourceLst with this value, so
		/// it must be in range before that getter is read.
		/// </summary>
		private int _selIndex = -1;
		private ObservableCollection<SourceAttribute> _localSourceLst = new ObservableCollection<SourceAttribute>();
		private IList<string> _orginalSourcelst = new List<string>();
		private bool _isRequired;
		private SourceAttribute _expressionAttribute = null;
		private int _preSelectedIndex = 0;

		public string CloudAttribute
		{
			get
			{
				return _cloudAttribute;
			}
			set
			{
				_cloudAttribute = value;
			}
		}

		public int SelIndex
		{
			get
			{
				return _selIndex;
			}
			set
			{
				_selIndex = value;
				OnPropertyChanged("SelIndex");
				// LocalAttribute is derived from SelIndex, so bindings on it are notified too.
				OnPropertyChanged("LocalAttribute");
			}
		}

		public SourceAttribute LocalAttribute
		{
			get
			{
				return LocalSourceLst[SelIndex];
			}
		}

		public ObservableCollection<SourceAttribute> LocalSourceLst
		{
			set
			{
				_localSourceLst = value;
			}
			get
			{
				return _localSourceLst;
			}
		}

		public IList<string> OrginalSourcelst
		{
			set
			{
				_orginalSourcelst = value;
			}
			get
			{
				return _orginalSourcelst;
			}
		}

		public bool IsRequired
		{
			get
			{
				return _isRequired;
			}

			set
			{
				_isRequired = value;
			}
		}

		public SourceAttribute ExpressionAttribute
		{
			get
			{
				return _expressionAttribute;
			}

			// Replaces the previous expression entry in LocalSourceLst. The first item equal to it
			// by Type and Name is removed, and the new value is appended at the end, even when it
			// is null.
			set
			{
				if (LocalSourceLst.Contains(_expressionAttribute))
				{
					LocalSourceLst.Remove(_expressionAttribute);
				}
				_expressionAttribute = value;
				LocalSourceLst.Add(_expressionAttribute);
			}
		}

		public int PreSelectedIndex
		{
			get
			{
				return _preSelectedIndex;
			}

			set
			{
				_preSelectedIndex = value;
			}
		}

		public event PropertyChangedEventHandler PropertyChanged;
		private void OnPropertyChanged(string name)
		{
			// Copying the handler to a local keeps the null check and the call on the same
			// delegate if a subscriber detaches in between.
			PropertyChangedEventHandler handler = PropertyChanged;
			if (handler != null)
			{
				handler(this, new PropertyChangedEventArgs(name));
			}
		}
	}
}
