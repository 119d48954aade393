using System;
using System.Collections;
using System.Threading;
using System.Windows.Forms;
using Core;
using Xunit;

namespace DietOrganizer.Tests
{
    // The search thread the Foods and Exercise searches run on, posting its results through a control.
    public class SearchWorkerTests : IDisposable
    {
        private readonly Control invoker = new Control();
        private SortedList found;
        private int delivered;

        public SearchWorkerTests()
        {
            IntPtr handle = invoker.Handle;  // the results are posted through it
        }

        public void Dispose()
        {
            invoker.Dispose();
        }

        [Fact]
        public void SearchBegunRightAfterTheWorkerIsMadeDeliversItsResults()
        {
            // Whether the worker's thread has reached its first wait by then is a matter of timing:
            // ten workers make it likely that some have not.
            for (int i = 0; i < 10; i++)
                Begin(new SearchWorker(), new string[] { "apple", "banana", "orange" }, "AN");
            WaitFor(10);
            Assert.Equal(new object[] { "banana", "orange" }, Found());
        }

        [Fact]
        public void ItemsWithTheSameTitleLeaveTheWorkerAnsweringLaterSearches()
        {
            SearchWorker worker = new SearchWorker();
            Thread.Sleep(200);  // the worker waits for its first request
            Search(worker, new string[] { "Pear", "pear" }, "PEAR");
            Assert.Equal(1, Found().Length);
            Search(worker, new string[] { "apple", "banana" }, "APP");
            Assert.Equal(new object[] { "apple" }, Found());
        }

        private void Search(SearchWorker worker, string[] items, string text)
        {
            Begin(worker, items, text);
            WaitFor(delivered + 1);
        }

        // Titles are the upper-cased items that hold the text.
        private void Begin(SearchWorker worker, string[] items, string text)
        {
            worker.BeginSearch(items.GetEnumerator(), text,
                delegate (object item, object searchObj) { return ((string)item).ToUpper().IndexOf((string)searchObj) < 0 ? null : ((string)item).ToUpper(); },
                delegate (object searchObj, SortedList result) { found = result; delivered++; }, invoker);
        }

        private void WaitFor(int count)
        {
            for (int i = 0; i < 500 && delivered < count; i++)
            {
                Application.DoEvents();
                Thread.Sleep(10);
            }
            Assert.Equal(count, delivered);
        }

        private object[] Found()
        {
            return new ArrayList(found.Values).ToArray();
        }
    }
}
