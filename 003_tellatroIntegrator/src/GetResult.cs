/*
 * Root object of a Get response. It holds the LastInfo paging state and the row list, and exposes
 * the list to XmlSerializer as a Rows element through a RowContainer.
 */
using tellatro.Integrator;
using System.Collections;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace tellatro.Integrator
{
    [XmlRoot("GetResult")]
    public class GetResult
    {
        public GetResult(){}
        public GetResult(IList result, ResultDataFormat resultDataFormat = ResultDataFormat.CData)
        {
            this._resultObject=result;
            this._resultDataFormat=resultDataFormat;
        }

        public LastInfo LastRow { get; set; }

        private IList _resultObject;
        private ResultDataFormat _resultDataFormat;
        private RowContainer _rowContainer;
        [XmlElement("Rows")]
        public RowContainer Container 
        {
            get
            {
                // The container is built on first read and then cached, so the format passed to
                // the constructor applies to it.
                return this._rowContainer ?? (this._rowContainer = new RowContainer(this._resultObject, this._resultDataFormat));
            }
            set
            {
                // Keeps only the deserialized rows and drops the cache, so the next read builds a
                // new container.
                this._resultObject = value.Rows;
                this._rowContainer = null;
            }
        }
    }
}
