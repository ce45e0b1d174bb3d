/*
 * Loads the irregular verbs from an XML document that a VerbSetDefinition admits, keyed by base
 * form, and tracks one selected verb. The constructor walks the root element's children and reads
 * each base_form. Only for forms the definition accepts does it read the other three child texts,
 * storing an IrrVerb in the hashtable and the base form in a list in document order. Set
 * CurrentVerb to one of those base forms before reading CurrentIrrVerb, which looks the verb up by
 * it.
 */
using System;
using System.Collections; 
using System.Collections.Specialized;

using System.Runtime.Serialization.Formatters.Binary;

using System.Xml; 

namespace IrrTrainer
{
    public class VerbSet
    {
        private VerbSetDefinition vsd;
        
        private string currentVerb;
    
        private Hashtable verbs = new Hashtable();
        
        private StringCollection baseForms = new StringCollection();
        
        public VerbSet(VerbSetDefinition vsd, XmlDocument document)
        {
            this.vsd = vsd;
            
            XmlElement xverbs = document.DocumentElement;

            XmlNodeList verbNodes = xverbs.ChildNodes;

            string baseForm;
            string pastForm;
            string pastPart;
            string german;

            IrrVerb currentVerb;
            
            foreach(XmlNode xverb in verbNodes)
            {
                baseForm = xverb.SelectSingleNode("base_form").InnerText;

                // Contains honours the definition's exclude flag, so an exclude definition loads
                // every verb not in its list.
                if(this.vsd.Contains(baseForm))
                {
                    pastForm = xverb.SelectSingleNode("past_form").InnerText;
                    pastPart = xverb.SelectSingleNode("past_participle").InnerText;
                    german = xverb.SelectSingleNode("german").InnerText;

                    currentVerb = new IrrVerb(baseForm, pastForm, pastPart, german);

                    // Hashtable.Add throws on a key already present, so a base form that appears
                    // twice in the document and is admitted both times aborts the constructor.
                    verbs.Add(baseForm, currentVerb);
                    
                    baseForms.Add(baseForm);
                }    
            }
            
        }
        
        /// <summary>
        /// sets the verb that is currently in use
        /// </summary>
        public string CurrentVerb
        {
            get
            {
                return this.currentVerb;
            }
            
            set
            {
                // Only base forms the constructor loaded are accepted, so once a value is set
                // CurrentIrrVerb finds an entry.
                if(this.verbs.Contains(value))
                {
                    this.currentVerb = value;
                }
                else
                {
                    throw new ArgumentException(value + "not in VerbSet!");
                }
            }
        }
        
        public IrrVerb CurrentIrrVerb
        {
            get
            {
                return (IrrVerb)this.verbs[this.currentVerb];
            }
        }
        
        public StringCollection BaseForms
        {
            get
            {
                return this.baseForms;
            }
        }

        public string Name
        {
            get 
            {
                return this.vsd.Name; 
            }

        }
    }
}
