/*
 * WebClient whose Timeout, in milliseconds, is applied to every request it builds.
 */
using System;
using System.Net;

namespace service.netsis.britevan
{
    public class WebClientEx : WebClient
    {
        public int Timeout { get; set; }

        protected override WebRequest GetWebRequest(Uri address)
        {
            WebRequest request = base.GetWebRequest(address);
            // An unset Timeout is 0 and is passed on unchanged.
            request.Timeout = Timeout;
            return request;
        }
    }
}
