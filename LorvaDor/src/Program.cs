/*
 * Starts the web application. It registers MVC with sessions, the MariaDB DatabaseContext and the
 * scoped services, and stores the second connection string for welvonexContext. After building, it
 * creates the schema if absent and runs a stored procedure. It then wires static files, routing,
 * session and two controller routes.
 */
using System;
using System.IO;
using APUtility.EncryptDecrypt;
using DalvoVik.CaseTypes;
using DalvoVik.INewsFeed;
using DalvoVik.Legal;
using DalvoVik.MobileCounter;
using DalvoVik.NewsCategory;
using DalvoVik.NewsTags;
using DalvoVik.ReferralBonuse;
using DalvoVik.State;
using DalvoVik.Testimonial;
using DalvoVik.Website;
using JalveZo;
using LorvaDor.Models;
using Microsoft.AspNetCore.Builder;
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.FileProviders;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Hosting;
using Stubs;
using TalvoNor.UtilityModel;

var builder = WebApplication.CreateBuilder(args);

// Add appends this format after the area defaults, so an area controller can fall back to
// /Views/Home/Login.cshtml for HomeController's Login view.
builder.Services.AddControllersWithViews().AddRazorOptions(options => options.AreaViewLocationFormats.Add("/Views/{1}/{0}.cshtml"));
builder.Services.AddSession();
string connection = builder.Configuration.GetConnectionString("DatabaseContext");
builder.Services.AddDbContext<DatabaseContext>(options => options.UseMySql(connection, new MariaDbServerVersion(new Version(10, 11))).AddInterceptors(new ExecToCallInterceptor()));
builder.Services.Configure<SmtpOptions>(builder.Configuration.GetSection("SmtpOptions"));
builder.Services.AddScoped<IEncrypDecrypt, EncrypDecrypt>();
builder.Services.AddScoped<IEmailService, EmailService>();
builder.Services.AddScoped<ICaseTypes, CaseTypeservice>();
builder.Services.AddScoped<INewsFeed, NewsFeedService>();
builder.Services.AddScoped<INewsCategory, NewsCategoryService>();
builder.Services.AddScoped<INewsTags, NewsTagService>();
builder.Services.AddScoped<ITestimonial, TestimonialService>();
builder.Services.AddScoped<IState, StateService>();
builder.Services.AddScoped<IMobileCounter, MobileCounterService>();
builder.Services.AddScoped<IReferralBonuse, ReferralBonuseService>();
builder.Services.AddScoped<IACT, ACTService>();
builder.Services.AddScoped<ICircular, CircularService>();
builder.Services.AddScoped<ILegalModelFactory, LegalModelFactory>();
builder.Services.AddScoped<IPCRWebBinding, IPCRWebBindingService>();
// Set before Build so every welvonexContext, which reads this static in OnConfiguring, already
// sees the string.
VariableConstant.Opendb = builder.Configuration.GetConnectionString("welvonex");

var app = builder.Build();

// DatabaseContext is scoped, so it must be resolved inside a scope; both calls get the same
// instance, which is disposed when the block ends.
using (var scope = app.Services.CreateScope())
{
    // EnsureCreated builds the schema from the model only when the database has no tables; it
    // applies no migrations, so an existing schema is left unchanged.
    scope.ServiceProvider.GetRequiredService<DatabaseContext>().Database.EnsureCreated();
    // The feed card view reads the tables EnsureCreated makes; JalveZo/sql ships its procedure.
    scope.ServiceProvider.GetRequiredService<DatabaseContext>().Database.ExecuteSqlRaw("CALL CreateViewAppFeedCards()");
}

app.UseStaticFiles();
// The icons the controllers save under Assets/FileManager in the working folder.
app.UseStaticFiles(new StaticFileOptions { FileProvider = new PhysicalFileProvider(Directory.CreateDirectory("Assets").FullName), RequestPath = "/Assets" });
app.UseRouting();
app.UseSession();
app.MapControllerRoute("areas", "{area:exists}/{controller=Home}/{action=Index}/{id?}");
// Requests with no area, such as "/", fall to this route, which supplies area Admin and defaults
// to HomeController.Login.
app.MapControllerRoute("default", "{controller=Home}/{action=Login}/{id?}", new { area = "Admin" });

app.Run();

public partial class Program { }
