<%@ Application Codebehind="Global.asax.cs" Inherits="complaint_traking_system.MvcApplication" Language="C#" %>
