/*
 * Inserts TimingMessage rows through the base Insert and returns its result.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using RENVENIX.Content.Model;

namespace RENVENIX.Content.Service
{
    public class TimingMessageService : ServiceBase<TimingMessage>
    {
        public object Add(TimingMessage model)
        {
            return Insert(model);
        }
    }
}
