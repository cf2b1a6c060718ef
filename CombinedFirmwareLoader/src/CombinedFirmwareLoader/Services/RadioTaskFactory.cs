namespace CombinedFirmwareLoader.Services
{
	using System.Collections.Generic;
	using System.IO;
	using ObleMex.Rfid.Ratel.Configuration;

	/// <summary>
	/// Turns the actions of a combined firmware file into radio tasks.
	/// </summary>
	public static class RadioTaskFactory
	{
		/// <summary>
		/// Appends the tasks that carry out the action, in the order they must run. A radio firmware
		/// action first prepares the control (FOOD image), then updates the radio.
		/// </summary>
		/// <param name="tasks">The task list.</param>
		/// <param name="action">The action.</param>
		public static void AppendTasksForAction(IList<IRadioTask> tasks, LoaderAction action)
		{
			if (action is LoaderActionVerify)
			{
				tasks.Add(new RadioTaskVerifySignature { Signatures = ((LoaderActionVerify)action).Signatures });
			}
			else if (action is LoaderActionControlFirmware)
			{
				tasks.Add(WithFirmware(new RadioTaskControlFirmwareUpdate(), (LoaderActionFirmware)action));
			}
			else if (action is LoaderActionRadioFirmware)
			{
				tasks.Add(new RadioTaskPrepareRadioForFirmwareUpdate());
				tasks.Add(WithFirmware(new RadioTaskRadioFirmwareUpdate(), (LoaderActionFirmware)action));
			}
			else if (action is LoaderActionOemUpdate)
			{
				tasks.Add(new RadioTaskOemUpdate { Registers = ((LoaderActionOemUpdate)action).Registers });
			}
		}

		private static RadioTaskFirmwareUpdate WithFirmware(RadioTaskFirmwareUpdate task, LoaderActionFirmware action)
		{
			task.Binary = new MemoryStream(action.Binary);
			task.Version = action.Version;
			task.Source = action.Source;
			task.Description = action.Description;
			return task;
		}
	}
}
