/*
 * Drives the form's read and update actions, which run on a worker thread. Each clears the error,
 * shows a task message, sets IsBusy and calls ChannelSelectService, then reports a done message or
 * the exception text. Every property change goes through the base class, which marshals it to the
 * form's thread.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using ChannelSelect.Entities;
using ChannelSelect.Services;
using Res = ChannelSelect.Properties.Resources;

namespace ChannelSelect.ViewModels
{
	public class MainViewModel : ObservableViewModel
	{
		private bool busy;
		private IEnumerable<OemFrequencyConfiguration> channels;
		private string errorMessage;
		private string message;

		public MainViewModel(Control control) : base(control)
		{
		}

		public bool IsBusy
		{
			get
			{
				return busy;
			}

			private set
			{
				if (busy != value)
				{
					busy = value;
					OnPropertyChanged("IsBusy");
				}
			}
		}

		public IEnumerable<OemFrequencyConfiguration> Channels
		{
			get
			{
				return channels;
			}

			set
			{
				// The comparison is by reference, so the new list returned by each Read always
				// raises Channels.
				if (channels != value)
				{
					channels = value;
					OnPropertyChanged("Channels");
				}
			}
		}

		public string ErrorMessage
		{
			get
			{
				return errorMessage;
			}

			set
			{
				if (errorMessage != value)
				{
					errorMessage = value;
					OnPropertyChanged("ErrorMessage"); 
				}
			}
		}

		public string Message
		{
			get
			{
				return message;
			}

			set
			{
				if (message != value)
				{
					message = value;
					OnPropertyChanged("Message");
				}
			}
		}

		public void Initialize()
		{
			AssemblyName name = Assembly.GetExecutingAssembly().GetName();
			ErrorMessage = string.Empty;
			Message = string.Format(CultureInfo.CurrentUICulture, "{0} v{1}", name.Name, name.Version);
		}

		public void Read()
		{
			try
			{
				ErrorMessage = string.Empty;
				Message	= Res.TaskReadChannelConfiguration;
				IsBusy = true;

				Thread.Sleep(100); // Make the task visible.
				Channels = ChannelSelectService.Read();

				Message	= Res.TaskDoneReadChannelConfiguration;
			}
			catch (Exception ex)
			{
				// On failure Message keeps the in-progress text, and ErrorMessage carries the
				// exception's message.
				ErrorMessage = ex.Message;
			}
			finally
			{
				IsBusy = false;
			}
		}
		
		public void Update()
		{
			try
			{
				ErrorMessage = string.Empty;
				Message	= Res.TaskWriteChannelConfiguration;
				IsBusy = true;

				Thread.Sleep(100); // Make the task visible.
				// Sends the same channel objects the form's check boxes edit. A null list makes
				// Validate throw, and that message is shown.
				ChannelSelectService.Update(Channels);

				Message	= Res.TaskDoneWriteChannelConfiguration;
			}
			catch (Exception ex)
			{
				ErrorMessage = ex.Message;
			}
			finally
			{
				IsBusy = false;
			}
		}
	}
}
