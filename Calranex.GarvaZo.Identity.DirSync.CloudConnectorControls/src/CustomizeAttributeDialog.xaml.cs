/*
 * Lets the user build an attribute expression from the operators and functions supplied by the
 * metadata, try it against a sample user found by mail, and accept it. Verify shows a progress
 * indicator and starts a background thread. That thread calls the VerifyExpr callback, reads the
 * referenced attributes from the directory through GetRequiredAttrs, then calls the SamplingExpr
 * callback. Each result is marshalled back to the UI thread for display, and a successful sample
 * enables OK. Editing the expression disables OK again, so the text stored in ExprAttribute is one
 * that sampled successfully after its last edit.
 */
using System;
using System.Collections.Generic;
using System.DirectoryServices;
using System.Linq;
using System.Text;
using System.Threading;
using System.Windows;
using System.Windows.Input;
using System.Windows.Controls;
using System.Windows.Media.Animation;
using Calranex.GarvaZo.Identity.DirSync.Common;
using Calranex.GarvaZo.Identity.ConnectorService.Management;
using Calranex.GarvaZo.Identity.CloudConnector.Common;

namespace Calranex.GarvaZo.Identity.DirSync.CloudConnectorControls
{
	/// <summary>
	/// Interaction logic for CustomizeAttributeDialog.xaml
	/// </summary>
	public partial class CustomizeAttributeDialog : Window
	{
		/// <summary>
		/// Trimmed expression, captured only when OK is clicked; it stays null after Cancel or
		/// closing the window.
		/// </summary>
		private string _exprAttribute = null;
		private readonly static object _resultLocker = new object();

		/// <summary>
		/// The first operator is preselected when there are any, and the function tab is collapsed
		/// when there are no functions. An existing expression's Name prefills the text box.
		/// </summary>
		public CustomizeAttributeDialog(IAttributeExprMetaData exprMeta, AdReplica replica, SourceAttribute expression = null)
		{
			InitializeComponent();

			_exprMeta = exprMeta;
			_domainReplica = replica;
			if (_exprMeta != null)
			{
				lstOpeartors.ItemsSource = _exprMeta.Opeartors;
				lstFunctions.ItemsSource = _exprMeta.Functions;
			}

			if (_exprMeta.Functions.Count == 0)
			{
				tbFunc.Visibility = System.Windows.Visibility.Collapsed;
			}

			if (_exprMeta.Opeartors.Count > 0)
			{
				lstOpeartors.SelectedIndex = 0;
			}

			if (expression!=null)
			{
				txtExpression.Text = expression.Name;
			}
		}

		public string ExprAttribute
		{
			get
			{
				return _exprAttribute;
			}
		}

		/// <summary>
		/// Callbacks supplied by the owner. Both run on the background thread started by Verify, so
		/// they must be set before the user verifies.
		/// </summary>
		public VerifyAttrExpr VerifyExpr;
		public SamplingAttrExpr SamplingExpr;
		private IAttrExprVerificationResult _result;
		private IAttributeExprMetaData _exprMeta;
		private AdReplica _domainReplica;

		private void btnOK_Click(object sender, RoutedEventArgs e)
		{
			_exprAttribute = txtExpression.Text.Trim();
			// Setting DialogResult to true tells the opener the expression was accepted; Cancel
			// leaves it unset.
			DialogResult = true;
			Close();
		}

		private void btnCancel_Click(object sender, RoutedEventArgs e)
		{
			Close();
		}

		private void tHelp_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
		{
			// Toggles the function help panel. Collapsing animates its height to 0 over 0.3 s and
			// shrinks the window to 300; expanding animates it to 280 and grows the window to 580.
			if (ctlFuncPanel.Visibility == System.Windows.Visibility.Visible)
			{
				DoubleAnimation da1 = new DoubleAnimation();
				da1.To = 0;

				da1.Duration = TimeSpan.FromSeconds(0.3);

				ctlFuncPanel.BeginAnimation(Canvas.HeightProperty, da1);

				ctlFuncPanel.Visibility = System.Windows.Visibility.Hidden;

				this.Height = 300;
			}
			else
			{
				DoubleAnimation da2 = new DoubleAnimation();
				da2.To = 280;

				da2.Duration = TimeSpan.FromSeconds(0.3);

				ctlFuncPanel.BeginAnimation(Canvas.HeightProperty, da2);

				ctlFuncPanel.Visibility = System.Windows.Visibility.Visible;

				this.Height = 580;
			}

		}

		private void btnVerify_Click(object sender, RoutedEventArgs e)
		{
			txtResult.Text = string.Empty;
			string expression = txtExpression.Text.Trim();
			if (string.IsNullOrEmpty(expression))
			{
				txtExpression.Focus();
			}

			string sampleMail = txtMail.Text.Trim();
			if (string.IsNullOrEmpty(sampleMail))
			{
				txtMail.Focus();
			}

			inProgressCtrl.Visibility = Visibility.Visible;

			// Verification runs off the UI thread so the directory lookup and sampling don't
			// freeze the dialog.
			AsyncVerifyExpression(expression, sampleMail);
		}

		/// <summary>
		/// Runs on the background thread: it verifies the expression, then samples it with the
		/// referenced attribute values of the user with the given mail. Dispatcher.Invoke blocks
		/// until the UI thread has applied each update.
		/// </summary>
		private void VerifyExpression(string expression, string mail)
		{
			_result = VerifyExpr(expression);

			this.Dispatcher.Invoke(new ThreadStart(() =>
			{
				inProgressCtrl.Visibility = Visibility.Collapsed;
				if (_result != null && !_result.IsValid)
				{
					txtGeneralError.Text = "Invalid expression.";
					if (_result.Reasons.Count > 0)
					{
						StringBuilder sb = new StringBuilder();
						// Reasons are joined with no separator.
						foreach (string reason in _result.Reasons)
						{
							sb.Append(reason);
						}
						txtError.Text = sb.ToString();
					}
					else
					{
						txtError.Text = "Unknown reason.";
					}

					wpGeneralError.Visibility = System.Windows.Visibility.Visible;
				}
			}));

			// A null result only hides the progress indicator and shows no message. In either case
			// sampling is skipped.
			if (_result == null || !_result.IsValid)
			{
				return;
			}


			// Copied to an array because DirectorySearcher.PropertiesToLoad.AddRange takes a
			// string[].
			string[] attributes = new string[_result.Attrs.Count];
			for (int i = 0; i < _result.Attrs.Count; i++)
			{
				attributes[i] = _result.Attrs[i];
			}
			
			IDictionary<string, string> attrProperties = GetRequiredAttrs(mail, attributes);

			IAttrExprSampleResult result = SamplingExpr(expression, attrProperties);

			this.Dispatcher.Invoke(new ThreadStart(() =>
			{
				if (result != null)
				{
					if (result.IsValid)
					{
						greenTick.Visibility = Visibility.Visible;

						// OK is enabled only here; any later edit of the expression disables it
						// again.
						btnOK.IsEnabled = true;

						txtResult.Text = result.Result;
					}
					else
					{
						txtGeneralError.Text = "Invalid expression.";
						if (_result.Reasons.Count > 0)
						{
							StringBuilder sb = new StringBuilder();
							foreach (string reason in _result.Reasons)
							{
								sb.Append(reason);
							}
							txtError.Text = sb.ToString();
						}
						else
						{
							txtError.Text = "Unknown reason.";
						}

						wpGeneralError.Visibility = System.Windows.Visibility.Visible;
					}
				}
			}));
		}

		/// <summary>
		/// Finds the first user under the replica's LDAP root whose mail matches and returns the
		/// first value of each requested attribute the user has. It returns an empty dictionary
		/// without a replica or a match. On an exception it shows the message and returns whatever
		/// was collected.
		/// </summary>
		private IDictionary<string, string> GetRequiredAttrs(string mail, string[] attrs)
		{
			IDictionary<string, string> properties = new Dictionary<string, string>();

			try
			{
				if (_domainReplica != null)
				{
					string domainroot = _domainReplica.LdapRootPath;
					using (DirectorySearcher ds = new DirectorySearcher())
					{
						using (DirectoryEntry de = new DirSyncEntry(domainroot))
						{
							ds.SearchRoot = de;
							ds.Filter = "(&(objectClass=user)(mail=" + EscapeLdapFilterValue(mail) + "))";
							ds.PropertiesToLoad.AddRange(attrs);

							SearchResult sr = ds.FindOne();
							if (sr != null)
							{
								ResultPropertyCollection rps = sr.Properties;
								foreach (string attr in attrs)
								{
									if (rps.Contains(attr))
									{
										properties.Add(attr, rps[attr][0].ToString());
									}
								}
							}
						}
					}
				}
			}
			catch (Exception ex)
			{
				string strMessage = string.Format("Get user properties failed with error: {0}", ex.Message);
				MessageBox.Show(strMessage);
			}

			return properties;
		}

		/// <summary>
		/// Escapes characters that are special in an LDAP filter value as a backslash plus two hex
		/// digits, e.g. "a*b(" becomes "a\2ab\28". Null or empty input is returned unchanged.
		/// </summary>
		private static string EscapeLdapFilterValue(string value)
		{
			if (string.IsNullOrEmpty(value))
			{
				return value;
			}

			StringBuilder sb = new StringBuilder();
			foreach (char c in value)
			{
				switch (c)
				{
					case '\\':
						sb.Append("\\5c");
						break;
					case '*':
						sb.Append("\\2a");
						break;
					case '(':
						sb.Append("\\28");
						break;
					case ')':
						sb.Append("\\29");
						break;
					case '\0':
						sb.Append("\\00");
						break;
					default:
						sb.Append(c);
						break;
				}
			}
			return sb.ToString();
		}

		private void AsyncVerifyExpression(string expression, string sampleMail)
		{
			Thread backThread = new Thread(new ThreadStart(() =>
				{
					VerifyExpression(expression, sampleMail);
				}));

			backThread.Start();
		}


		/// <summary>
		/// Focusing the expression or mail box clears the tick and error displays left by the
		/// previous verification.
		/// </summary>
		private void txtExpression_GotFocus(object sender, RoutedEventArgs e)
		{
			greenTick.Visibility = Visibility.Collapsed;
			txtError.Visibility = Visibility.Collapsed;
			wpGeneralError.Visibility = Visibility.Collapsed;
		}

		private void txtExpression_TextChanged(object sender, TextChangedEventArgs e)
		{
			btnOK.IsEnabled = false;
		}

		private void txtMail_GotFocus(object sender, RoutedEventArgs e)
		{
			greenTick.Visibility = Visibility.Collapsed;
			txtError.Visibility = Visibility.Collapsed;
			wpGeneralError.Visibility = Visibility.Collapsed;
		}

		/// <summary>
		/// Only one of the operator and function detail borders is shown, following whichever list
		/// has focus.
		/// </summary>
		private void lstFunctions_GotFocus(object sender, RoutedEventArgs e)
		{
			bdOpeartorDetail.Visibility = Visibility.Hidden;
			bdFuncDetail.Visibility = Visibility.Visible;
		}

		private void lstOpeartors_GotFocus(object sender, RoutedEventArgs e)
		{
			bdOpeartorDetail.Visibility = Visibility.Visible;
			bdFuncDetail.Visibility = Visibility.Hidden;
		}

		/// <summary>
		/// Reveals the detailed reasons in txtError, which stay hidden until asked for.
		/// </summary>
		private void txtMore_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
		{
			txtError.Visibility = Visibility.Visible;
		}
	}
}
