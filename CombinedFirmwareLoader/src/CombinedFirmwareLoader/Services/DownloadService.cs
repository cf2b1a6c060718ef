/*
 * Turns a combined firmware file into an ordered list of radio tasks and runs them one by one
 * against a shared download context. The list starts with a radio check and ends with a success
 * report, with the tasks built from the file's actions placed between them in file order. Any
 * exception from loading or from a task, including cancellation, ends the run and propagates to
 * the caller.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using CombinedFirmwareLoader.Entities;
using ObleMex.Rfid.Ratel.Configuration;
using ObleMex.Rfid.Indy;

namespace CombinedFirmwareLoader.Services
{
	public class DownloadService
	{
        public static void ProcessFileAndPerformTasks(string filename, IDownloadContext context)
        {
            IList<IRadioTask> tasks = ProcessFile(filename);
            PerformTasks(tasks, context);
        }
            
        private static IList<IRadioTask> ProcessFile(string filename)
        {
            // Create a radio task to check firmware
            List<IRadioTask> tasks = new List<IRadioTask>();
            tasks.Add(new RadioTaskCheckRadio());      

            // Convert from actions into tasks
            CombinedFirmwareFile firmware = CombinedFirmwareFile.Load(filename);
            foreach (LoaderAction action in firmware.Actions)
            {
                RadioTaskFactory.AppendTasksForAction(tasks, action);
            }
            
            // Add final verification task
            tasks.Add(new RadioTaskReportSuccess());
            
            return tasks;
        }
        
        private static void PerformTasks(IList<IRadioTask> tasks, IDownloadContext context)
        {
            if (tasks == null)
            {
                throw new ArgumentNullException("tasks");
            }
            
            context.TaskCount = tasks.Count;
            context.TaskIndex = 0;
            while (context.TaskIndex < tasks.Count)
            {
                IRadioTask task = tasks[context.TaskIndex];
                context.Message = string.Empty;
                context.PercentComplete = 0;
                context.TaskName = task.TaskName;

                // Cancellation is checked only here, at a task boundary, after the progress fields
                // are reset. A cancel made during a task takes effect once that task returns.
                context.CheckCancelled();
                Thread.Sleep(500);
                task.PerformTask(context);
                
                // The index advances only after a task succeeds, so after an exception TaskIndex
                // still points at the failing task.
                context.TaskIndex++;
            }
        }

	}
}
