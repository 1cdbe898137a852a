/*
 * Tests cover three areas. They check that Greek accent marks are stripped from search text, that
 * JSON answers are read into order models, and that the internet connection check returns an error
 * message instead of "ok" when it cannot run.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Runtime.Serialization;
using SalesOrders.DataAccessLayer;
using SalesOrders.Models;
using Xunit;
using static SalesOrders.Models.Json.JsonModels;

namespace SalesOrders.Tests
{
    public class RulesTests
    {
        [Fact]
        public void RemoveTonousStripsAccentsInBothCases()
        {
            // With no flag the case is kept, and a final sigma becomes the ordinary σ.
            Assert.Equal("Αννα καφεσ Ωρα", TextSearch.RemoveTonous("Άννα καφές Ώρα"));
            Assert.Equal("ΑΝΝΑ ΚΑΦΕΣ ΩΡΑ", TextSearch.RemoveTonous("Άννα καφές Ώρα", true));
            // Accented capitals such as Ή lose their mark too.
            Assert.Equal("ΗΛΙΟΣ", TextSearch.RemoveTonous("ΉΛΙΟΣ"));
        }

        [Fact]
        public void OfficeAnswersAreReadByTheirFieldNames()
        {
            var json = new JsonDeserialization();
            // The JSON key ThrParag is read into OrderNo.
            Assert.Equal("17", json.DeserializeJSon<OrderNoJson>("{\"ThrParag\":\"17\"}").OrderNo);
            ASTP item = json.DeserializeJSon<List<ASTP>>("[{\"StpIteCode\":\"I1\",\"StpPriceXond\":2.5,\"IteCodeDescription\":\"X\"}]")[0];
            Assert.Equal(2.5m, item.StpPriceXond);
            // A key present in the JSON still leaves this member null.
            Assert.Null(item.IteCodeDescription);
            // ThrowsAny also accepts types derived from SerializationException.
            Assert.ThrowsAny<SerializationException>(() => json.DeserializeJSon<List<ASTP>>("Error: wrong login"));
        }

        [Fact]
        public void ConnectionCheckReturnsItsMessageWhenThereIsNoProfile()
        {
            // WinRT cannot start COM on this machine, and the finalizer of the half-made module that
            // a failed start leaves behind would stop the test run: an unstarted module takes its place.
            FieldInfo module = typeof(WinRT.IObjectReference).Assembly.GetType("WinRT.WinRTModule").GetField("_instance", BindingFlags.Static | BindingFlags.NonPublic);
            object unstarted = RuntimeHelpers.GetUninitializedObject(module.FieldType);
            GC.SuppressFinalize(unstarted);
            module.SetValue(null, unstarted);

            string result = new InternetConnection().InternetConnectionCheck();
            Assert.NotEqual("ok", result);
            Assert.StartsWith("Απρόσμενο λάθος", result);
            // Forces any pending finalizers to run before this test ends.
            GC.Collect();
            GC.WaitForPendingFinalizers();
        }
    }
}
