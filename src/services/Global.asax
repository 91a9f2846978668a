<%@ Application Codebehind="Global.asax.cs" Inherits="services.WebApiApplication" Language="C#" %>
