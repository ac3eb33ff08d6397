/*
 * Pairs a solver Method with a flag that asks for a notice before the step runs, and saves both as
 * a 'step' XML element.
 */
using System;
using System.Xml.Linq;

namespace DASY.Blocks.Sequence
{
    public class SequenceStep : ICloneable
    {
        public SequenceStep()
            : this(true)
        {
        }

        /// <summary>
        /// CreateFromXml uses false here because it replaces Method with the one read from XML.
        /// </summary>
        private SequenceStep(bool createEmptyModel)
        {
            this.Method = new Method(createEmptyModel);
        }

        public object Clone()
        {
            // MemberwiseClone copies the flag; Method is cloned separately so the copy does not
            // share it.
            var step = (SequenceStep)this.MemberwiseClone();
            step.Method = (Method)this.Method.Clone();
            return step;
        }

        public Method Method { get; private set; }
        public bool WaitForUserConfirmation { get; set; }

        public static SequenceStep CreateFromXml(XElement xml)
        {
            var step = new SequenceStep(false);
            
            bool wait;
            // The flag element is required; without it, or without a readable method, loading
            // yields null.
            if (!Xml.TryGetBool(xml.Element("waitForUserConfirmation"), out wait))
            {
                Global.Error("Create sequence step from XML", "Element 'waitForUserConfirmation' was nor found.", true, true);
                return null;
            }
            step.WaitForUserConfirmation = wait;
            
            step.Method = Method.CreateFromXml(xml.Element("method"));
            if (step.Method == null) return null;
            
            return step;
        }
		
		public XElement ToXml()
		{
			return new XElement("step", new XElement("waitForUserConfirmation", WaitForUserConfirmation), Method.ToXml());
		}
    }
}
