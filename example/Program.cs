/*
 * Takes a database file, a project number and name, then job number and name pairs from the
 * command line, saves them, and prints projects and jobs sorted by number with each project's
 * LastChanged to the millisecond; exits 0, or 2 on bad arguments.
 */
using System;
using System.Linq;
using Dravidor.Cooperative.DalLinq.Stubs;

namespace Dravidor.Cooperative.DalLinq.Example
{
    /// <summary>
    /// Adds a project with its jobs to a CadTracker database on the stand-in, then lists every
    /// project in it with its jobs.
    /// </summary>
    internal static class Program
    {
        private static int Main(string[] args)
        {
            // The count must be odd and at least three: file, number, name, then whole pairs, so
            // five arguments give one job and four are refused.
            if (args.Length < 3 || args.Length % 2 == 0)
            {
                Console.Error.WriteLine("usage: <database file> <project number> <project name> [<job number> <job name>]...");
                return 2;
            }
            using (var context = new DataBaseDataContext(new SqlServerStandIn(args[0])))
            {
                // InternalName repeats the name and Folder the number; the same holds for each job
                // below.
                var project = new ProjectBase { Id = Guid.NewGuid(), Number = args[1], Name = args[2], InternalName = args[2], Folder = args[1], FolderType = 0 };
                for (int i = 3; i < args.Length; i += 2)
                {
                    project.JobBases.Add(new JobBase { Id = Guid.NewGuid(), Number = args[i], Name = args[i + 1], InternalName = args[i + 1], Folder = args[i], FolderType = 0 });
                }
                context.ProjectBases.InsertOnSubmit(project);
                context.SubmitChanges();

                foreach (ProjectBase each in context.ProjectBases.OrderBy(p => p.Number))
                {
                    Console.WriteLine("{0} {1} (last changed {2:yyyy-MM-dd HH:mm:ss.fff})", each.Number, each.Name, each.LastChanged);
                    foreach (JobBase job in each.JobBases.OrderBy(j => j.Number))
                    {
                        Console.WriteLine("    {0} {1}", job.Number, job.Name);
                    }
                }
            }
            return 0;
        }
    }
}
