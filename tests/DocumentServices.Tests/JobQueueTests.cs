/*
 * Queues jobs through JobQueueServices and checks what comes back: status, client and vault on
 * reserved jobs, typed parameters rebuilt by job handler classes, and paging by date. Queue turns
 * a handler object's Params into JobParamInfo entries for AddJob. QueuedJob goes the other way,
 * wrapping a service Job in the IJob interface that the handler constructors read. Each test logs
 * in as administrator against the fresh store from StoreTest, so the queue starts empty and
 * reservation finds the job just queued.
 */
using System;
using System.Collections.Generic;
using Autodesk.Connectivity.JobProcessor.Extensibility;
using Autodesk.DataManagement.Client.Framework.Vault.Currency.Connections;
using Connectivity.Services.Job;
using Xunit;

namespace DocumentServices.Tests
{
    public class JobQueueTests : StoreTest
    {
        /// <summary>
        /// Read-only adapter that forwards each IJob member to the wrapped service Job.
        /// </summary>
        private class QueuedJob : IJob
        {
            private readonly Job m_job;
            public QueuedJob(Job job) { m_job = job; }
            public long Id { get { return m_job.Id; } }
            public int Priority { get { return m_job.Priority; } }
            public string JobType { get { return m_job.Type; } }
            public string Description { get { return m_job.Description; } }
            public string VaultName { get { return m_job.VaultName; } }
            /// <summary>
            /// Built anew on every read; Dictionary.Add throws if two parameters share a name.
            /// </summary>
            public Dictionary<string, string> Params
            {
                get
                {
                    Dictionary<string, string> result = new Dictionary<string, string>();
                    foreach (JobParamInfo param in m_job.JobParams)
                        result.Add(param.Name, param.Value);
                    return result;
                }
            }
        }

        /// <summary>
        /// Copies a handler job's type, description, priority and parameters into one AddJob call
        /// and returns the stored Job.
        /// </summary>
        private static Job Queue(Connection connection, BaseJob job)
        {
            List<JobParamInfo> jobParams = new List<JobParamInfo>();
            foreach (KeyValuePair<string, string> pair in job.Params)
                jobParams.Add(new JobParamInfo(pair.Key, pair.Value));
            return JobQueueServices.Instance.AddJob(connection, job.JobType, jobParams, job.Description, job.Priority);
        }

        [Fact]
        public void A_queued_job_is_reserved_and_read_back_by_its_handler()
        {
            Connection connection = LogInAdmin();
            Queue(connection, new DwfCreateJob("Vault", 42, "part.ipt"));

            // The type list names exactly the type DwfCreateJob produced for "part.ipt" (asserted
            // below), so this reserves the job just queued, marking it Running for client1.
            Job reserved = JobQueueServices.Instance.ReserveNextJob(connection, new List<string> { "Autodesk.Vault.DWF.Create.ipt" }, "client1");

            Assert.Equal(Job.JobStatus.Running, reserved.StatusCode);
            Assert.Equal("client1", reserved.ClientName);
            Assert.Equal("Vault", reserved.VaultName);
            // The handler reads its file version id, 42, back from the string parameters of the
            // reserved job.
            DwfCreateJob handled = new DwfCreateJob(new QueuedJob(reserved));
            Assert.Equal(42, handled.FileVersionId);
            Assert.Equal("Autodesk.Vault.DWF.Create.ipt", handled.JobType);
        }

        [Fact]
        public void A_queued_duplicate_search_job_is_read_back_by_its_handler()
        {
            Connection connection = LogInAdmin();
            Queue(connection, new DuplicateSearchExtractorJob("Vault", new long[] { 5, 6 }, "part.ipt"));

            // The type list holds DuplicateSearchExtractorJob.JobTypePrefixPrefix as it stands,
            // and the job queued above is reserved under it.
            Job reserved = JobQueueServices.Instance.ReserveNextJob(connection, new List<string> { DuplicateSearchExtractorJob.JobTypePrefixPrefix }, "client1");

            DuplicateSearchExtractorJob handled = new DuplicateSearchExtractorJob(new QueuedJob(reserved));
            // The two ids survive the round trip through the job's string parameters.
            Assert.Equal(new long[] { 5, 6 }, handled.FileVersionIds);
        }

        [Fact]
        public void A_handler_refuses_a_job_of_another_type()
        {
            Connection connection = LogInAdmin();
            Job queued = Queue(connection, new PdfCreateJob("Vault", 7, "drawing.idw", false));

            // The PDF job's type is not the one DwfCreateJob accepts, so its constructor throws
            // instead of reading the parameters.
            Assert.Throws<JobFrameworkException>(() => new DwfCreateJob(new QueuedJob(queued)));
        }

        [Fact]
        public void GetJobsByDate_returns_maxCount_and_says_when_more_exist()
        {
            Connection connection = LogInAdmin();
            JobQueue queue = JobQueueServices.Instance;
            // Three jobs of type "T" are queued in order, with descriptions d0, d1 and d2.
            for (int i = 0; i < 3; i++)
                queue.AddJob(connection, "T", new List<JobParamInfo> { new JobParamInfo("n", i.ToString()) }, "d" + i, 1);

            bool more;
            // With maxCount 2 and no date limit, the oldest two come back, d0 and d1, and more is
            // true because d2 is left over.
            List<Job> jobs = queue.GetJobsByDate(connection, 2, DateTime.MinValue, out more);

            Assert.True(more);
            Assert.Equal(new[] { "d0", "d1" }, jobs.ConvertAll(j => j.Description));
            // After d0 is deleted only d1 and d2 remain, which fit within the count of 2, so d0 is
            // absent and more turns false.
            queue.DeleteJob(connection, jobs[0]);
            Assert.False(queue.GetJobsByDate(connection, 2, DateTime.MinValue, out more).Exists(j => j.Id == jobs[0].Id));
            Assert.False(more);
        }
    }
}
