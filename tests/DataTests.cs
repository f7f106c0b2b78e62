/*
 * Each test instance, made anew by xUnit for every test, gets its own temporary SQLite file behind
 * SqlServerStandIn and deletes it in Dispose. Save writes a project and its jobs through a context
 * of its own and returns the in-memory entity, so the values SubmitChanges set on it can be
 * compared with what later contexts read from the file.
 */
using System;
using System.Data.Linq;
using System.IO;
using System.Linq;
using Dravidor.Cooperative.DalLinq.Stubs;
using Xunit;

namespace Dravidor.Cooperative.DalLinq.Tests
{
    /// <summary>
    /// The data jobs through DataBaseDataContext on the SQL Server stand-in, each test on its own
    /// database file, read back through a second context.
    /// </summary>
    public class DataTests : IDisposable
    {
        private readonly string path = Path.GetTempFileName();

        public void Dispose()
        {
            File.Delete(this.path);
        }

        private DataBaseDataContext Open()
        {
            return new DataBaseDataContext(new SqlServerStandIn(this.path));
        }

        private ProjectBase Save(string number, params string[] jobNumbers)
        {
            var project = new ProjectBase { Id = Guid.NewGuid(), Number = number, Name = "Project " + number, InternalName = number, Folder = number };
            foreach (string jobNumber in jobNumbers)
            {
                project.JobBases.Add(new JobBase { Id = Guid.NewGuid(), Number = jobNumber, Name = "Job " + jobNumber, InternalName = jobNumber, Folder = jobNumber });
            }
            using (DataBaseDataContext context = this.Open())
            {
                context.ProjectBases.InsertOnSubmit(project);
                context.SubmitChanges();
            }
            return project;
        }

        [Fact]
        public void AddsProjectWithJobsInOneSubmit()
        {
            ProjectBase project = this.Save("P1", "J1", "J2");

            // SubmitChanges read back the LastChanged the database filled in, so the entity no
            // longer has the default value.
            Assert.NotEqual(default(DateTime), project.LastChanged);
            using (DataBaseDataContext context = this.Open())
            {
                ProjectBase saved = context.ProjectBases.Single(p => p.Id == project.Id);
                Assert.Equal(project.LastChanged, saved.LastChanged);
                Assert.Equal(new[] { "J1", "J2" }, saved.JobBases.Select(j => j.Number).OrderBy(n => n));
                Assert.All(saved.JobBases, j => Assert.Equal(project.Id, j.ProjectId));
                // Each job's in-memory LastChanged matches its stored row, so the values were read
                // back for the jobs as well.
                Assert.All(project.JobBases, j => Assert.Equal(context.JobBases.Single(s => s.Id == j.Id).LastChanged, j.LastChanged));
            }
        }

        [Fact]
        public void ReadsWithLinqAndLoadsAssociationsLazily()
        {
            this.Save("P1", "J1");
            ProjectBase second = this.Save("P2", "J2", "J3");

            using (DataBaseDataContext context = this.Open())
            {
                Assert.Equal(2, context.ProjectBases.Count(p => p.Number.StartsWith("P")));
                ProjectBase project = context.ProjectBases.OrderByDescending(p => p.Number).First();
                Assert.Equal(second.Id, project.Id);
                // JobBases is loaded from the database on first use here, not by the query above.
                Assert.Equal(2, project.JobBases.Count);
                JobBase job = context.JobBases.Where(j => j.Number != "J1").OrderBy(j => j.Number).First();
                Assert.Equal("J2", job.Number);
                // Within one context a row maps to one object, so the job's ProjectBase is the
                // very instance read earlier.
                Assert.Same(project, job.ProjectBase);
                Assert.Equal("P1", context.JobBases.First(j => j.Number == "J1").ProjectBase.Number);
            }
        }

        [Fact]
        public void ChangeGetsNewLastChangedAndStaleChangeConflicts()
        {
            ProjectBase saved = this.Save("P1");
            using (DataBaseDataContext context = this.Open())
            using (DataBaseDataContext stale = this.Open())
            {
                ProjectBase project = context.ProjectBases.Single(p => p.Id == saved.Id);
                ProjectBase staleProject = stale.ProjectBases.Single(p => p.Id == saved.Id);
                project.Name = "Renamed";
                context.SubmitChanges();
                // The update trigger sets LastChanged to the later of now and the old value plus
                // one tick, so it always grows, and the context reads it back.
                Assert.True(project.LastChanged > saved.LastChanged);

                staleProject.InternalName = "Stale";
                // stale still holds the first LastChanged, so its update finds no matching row and
                // SubmitChanges reports a conflict instead of overwriting the rename.
                Assert.Throws<ChangeConflictException>(() => stale.SubmitChanges());

                using (DataBaseDataContext check = this.Open())
                {
                    ProjectBase read = check.ProjectBases.Single(p => p.Id == saved.Id);
                    // InternalName still P1 shows nothing of the stale change reached the file.
                    Assert.Equal(new[] { "Renamed", "P1" }, new[] { read.Name, read.InternalName });
                    Assert.Equal(project.LastChanged, read.LastChanged);
                }
            }
        }

        [Fact]
        public void MovesJobBySettingProjectBase()
        {
            ProjectBase from = this.Save("P1", "J1");
            ProjectBase to = this.Save("P2");
            using (DataBaseDataContext context = this.Open())
            {
                JobBase job = context.JobBases.Single(j => j.Number == "J1");
                ProjectBase oldProject = job.ProjectBase;
                ProjectBase newProject = context.ProjectBases.Single(p => p.Id == to.Id);
                // Setting the association moves the job between both loaded JobBases collections
                // and updates ProjectId at once.
                job.ProjectBase = newProject;
                Assert.Equal(to.Id, job.ProjectId);
                Assert.Empty(oldProject.JobBases);
                Assert.Contains(job, newProject.JobBases);
                // With ProjectBase loaded, ProjectId can no longer be set directly; the
                // association must be changed instead.
                Assert.Throws<ForeignKeyReferenceAlreadyHasValueException>(() => job.ProjectId = from.Id);
                context.SubmitChanges();
            }
            using (DataBaseDataContext context = this.Open())
            {
                Assert.Empty(context.ProjectBases.Single(p => p.Id == from.Id).JobBases);
                Assert.Equal("J1", context.ProjectBases.Single(p => p.Id == to.Id).JobBases.Single().Number);
            }
        }

        [Fact]
        public void RemovingJobFromProjectDeletesIt()
        {
            ProjectBase saved = this.Save("P1", "J1", "J2");
            using (DataBaseDataContext context = this.Open())
            {
                ProjectBase project = context.ProjectBases.Single(p => p.Id == saved.Id);
                // Removing a job from its project's collection deletes the row on submit rather
                // than leaving it without a project.
                project.JobBases.Remove(project.JobBases.Single(j => j.Number == "J1"));
                context.SubmitChanges();
            }
            using (DataBaseDataContext context = this.Open())
            {
                Assert.Equal("J2", context.JobBases.Single().Number);
            }
        }

        [Fact]
        public void DeletingProjectDeletesItsJobs()
        {
            ProjectBase saved = this.Save("P1", "J1", "J2");
            ProjectBase kept = this.Save("P2", "J3");
            using (DataBaseDataContext context = this.Open())
            {
                // Only the project is marked for deletion; its jobs J1 and J2 go with it, while P2
                // and J3 stay.
                context.ProjectBases.DeleteOnSubmit(context.ProjectBases.Single(p => p.Id == saved.Id));
                context.SubmitChanges();
            }
            using (DataBaseDataContext context = this.Open())
            {
                Assert.Equal(kept.Id, context.ProjectBases.Single().Id);
                Assert.Equal("J3", context.JobBases.Single().Number);
            }
        }
    }
}
