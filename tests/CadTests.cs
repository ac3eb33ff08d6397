/*
 * Tests the CAD block against a text model file copied to a fresh temp path per test, run through
 * the Creo CAD system. A helper binds a block with one input, width, and one output, volume. Tests
 * then compute outputs for a given width, compare cached and uncached answers after the model file
 * is swapped, and round-trip mass property settings through XML.
 */
using System;
using System.Collections.Generic;
using System.IO;
using DASY.Blocks;
using DASY.Blocks.CAD;
using DASY.Parameters;
using Xunit;

namespace DASY.Tests
{
    public class CadTests
    {
        private static string WriteModel(string text)
        {
            // A new GUID name per call gives each test its own model file, so one test's edited
            // model never reaches another.
            string file = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".prt");
            File.WriteAllText(file, text);
            return file;
        }

        private static CadBlock CreateBlock(string file, out Parameter width, out Parameter volume)
        {
            var block = new CadBlock { CadSystem = CadSystem.GetInstance(typeof(CreoCadSystem)) };
            block.ModelFile.FullPath = file;
            width = new Parameter("width");
            volume = new Parameter("volume");
            // Registers width as the only input and volume as the only output, each with start
            // value 0.
            block.UpdateParameters(new Dictionary<Parameter, double> { { width, 0 } },
                                   new Dictionary<Parameter, double> { { volume, 0 } }, false);
            return block;
        }

        private static string BoxModel
        {
            // The model text is read afresh on every access, so a caller that edits the text with
            // Replace changes only its own copy.
            get { return File.ReadAllText(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "data", "box.prt")); }
        }

        [Fact]
        public void WritesInputRegeneratesAndReadsOutputAndMass()
        {
            Parameter width, volume;
            CadBlock block = CreateBlock(WriteModel(BoxModel), out width, out volume);
            block.MassProperties[CadMassProperties.MassPropertyType.Mass].Enabled = true;
            block.MassProperties[CadMassProperties.MassPropertyType.Mass].Parameter = "weight";
            var weight = new Parameter("weight");
            // The weight output must be registered as well, or the mass value cannot be requested
            // by that name below.
            block.UpdateParameters(new Dictionary<Parameter, double> { { width, 0 } },
                                   new Dictionary<Parameter, double> { { volume, 0 }, { weight, 0 } }, false);

            double v, m;
            // A null result means no error; the single input value 30 goes to width.
            Assert.Null(block.ComputeParameterValue(new[] { 30.0 }, volume, out v));
            Assert.Null(block.ComputeParameterValue(new[] { 30.0 }, weight, out m));
            // The box is 30 by 10 by 5, so the volume is 1500, and the mass is 1500 times 0.0078,
            // which is 11.7.
            Assert.Equal(30 * 10 * 5, v, 9);
            Assert.Equal(30 * 10 * 5 * 0.0078, m, 9);
        }

        [Fact]
        public void UseCacheAnswersRepeatedInputsAndDoNotUseCacheAsksTheModel()
        {
            foreach (var mode in new[] { CustomBlock.CacheModes.UseCache, CustomBlock.CacheModes.DoNotUseCache })
            {
                Parameter width, volume;
                CadBlock block = CreateBlock(WriteModel(BoxModel), out width, out volume);
                block.UseCache = mode;
                double first, second;
                // With width 20 the volume is 20*10*5 = 1000.
                Assert.Null(block.ComputeParameterValue(new[] { 20.0 }, volume, out first));
                // Another model behind the block: only a block that asks the model sees it.
                block.ModelFile.FullPath = WriteModel(BoxModel.Replace("depth = 5", "depth = 6"));
                Assert.Null(block.ComputeParameterValue(new[] { 20.0 }, volume, out second));
                Assert.Equal(1000, first, 9);
                // Only the uncached block reads the new depth 6, giving 20*10*6 = 1200; the cached
                // block repeats 1000 for the same input.
                Assert.Equal(mode == CustomBlock.CacheModes.UseCache ? 1000 : 1200, second, 9);
            }
        }

        [Fact]
        public void MassPropertyWithoutParameterNameIsSavedAndLoaded()
        {
            var block = new CadBlock();
            // The property has no parameter name set, and the test checks that Enabled still
            // survives ToXml and FromXml.
            block.MassProperties[CadMassProperties.MassPropertyType.Volume] = new CadMassProperty { Enabled = true };
            var loaded = new CadMassProperties();
            Assert.True(loaded.FromXml(block.ToXml().Element("cadMassProperties")));
            Assert.True(loaded[CadMassProperties.MassPropertyType.Volume].Enabled);
        }
    }
}
