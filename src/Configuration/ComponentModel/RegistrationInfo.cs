/*
 * Record of one registered options type: id, category, names, hidden flag, and an internally set
 * Options instance; only its own assembly can create it.
 */
namespace DordeNia.Configuration.ComponentModel {
    using System;

    public sealed class RegistrationInfo {
        internal RegistrationInfo() {
        }

        public Guid Id { get; set; }

        public String Category { get; set; }

        public String LogName { get; set; }

        public String ShortName { get; set; }

        public Boolean Hidden { get; set; }
        
        internal Options Instance { get; set; }
    }
}
